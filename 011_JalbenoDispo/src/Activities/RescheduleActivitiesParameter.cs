using System;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Activities
{
	/// <summary>
	/// What a reschedule action works on (period, stage, status and variant filters) and what it sets:
	/// a null target leaves the activities' value unchanged.
	/// </summary>
	public class RescheduleActivitiesParameter
	{
		public enum MovePeriodTypes
		{
			Days,
			Weeks
		}

		public Zeitraum Period { get; set; }
		public ts_DataLocation StageFilter { get; set; }
		public ts_DataActivityStatus StatusFilter { get; set; }
		public ts_DataVariant VariantFilter { get; set; }

		public ts_DataActivityType TargetActivityType { get; set; }
		public ts_DataProduction TargetProduction { get; set; }
		public ts_DataLocation TargetStage { get; set; }
		public ts_DataActivityStatus TargetStatus { get; set; }
		public bool? TargetIsStartTimePrinted { get; set; }
		public bool? TargetIsEndTimePrinted { get; set; }
		public bool? TargetIsPrivate { get; set; }
		public TimeSpan? TargetStartTime { get; set; }
		public TimeSpan? TargetEndTime { get; set; }
		public TimeSpan? TargetDuration { get; set; }
		public ts_DataApplyTimeAdjustmentType TimeAdjustment { get; set; }
		public string TargetShortNote { get; set; }
		public string TargetTechnicalNote { get; set; }
		public string TargetLongNote { get; set; }
		/// <summary>Notes are appended to the existing ones instead of replacing them.</summary>
		public bool TargetAppendTextToNote { get; set; }

		public ts_DataVariant CopyTargetVariant { get; set; }
		public bool CopyCast { get; set; }

		public MovePeriodTypes MovePeriodType { get; set; }
		public int MovePeriods { get; set; }
	}
}
