using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Dispo.Plan.DailySchedule;
using Jalbeno.Dispo.Plan.DailySchedule.Models;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Plan
{
	public partial class DailyScheduleService
	{
		/// <summary>
		/// The converter of one row of a section, positioned on its entry: the activity with the coach's further
		/// activities, or, for the section's row without activity, the section's empty text. The section's collective
		/// (its role category, if any) goes to the collective fields as the "Collectiv" setting.
		/// </summary>
		private static DailyScheduleConverter CreateDailyScheduleConverter([CanBeNull] ts_DataActivity activity, DailyScheduleSection section, DateTime date, [CanBeNull] IList<ts_DataActivity> furtherActivities)
		{
			var converter = new DailyScheduleConverter(new DailyScheduleConverterEntry(activity, date, activity == null ? section.Sect.EmptySectionText : null, furtherActivities))
			{
				SettingsDictionary = new Dictionary<string, object> { { "Collectiv", section.CollectiveType } }
			};
			converter.MoveNext();
			return converter;
		}
	}
}
