/*
 * Sets up a new line-per-day plan with minimal settings and a single untitled column of width 8.
 * The day range runs from midnight to midnight of the next day, and entries are grouped by
 * activity type. The production, variant and multi-production filters are off.
 */
using System.Web;
using System.Windows.Forms;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;


namespace Jalbeno.Dispo.Plan.LinePerDayPlanTempülate
{
	[UsedImplicitly]
	public class EmptyTemplate : ILinePerDayPlanTemplate
	{
		public string Name
		{
			get { return Resources.EmptyTemplate_Name; }
		}

		public string Description
		{
			get { return string.Empty; }
		}

		public void CreateNewLinePerDayPlan(ts_DataMasterPlan plan)
		{
			SetPlanValues(plan);
			AddColumns(plan);
		}

		private static void AddColumns (ts_DataMasterPlan plan)
		{
			var creator = new Jalbeno.Core.EmptyListCreator();
			creator.CreateColumn(plan, string.Empty, 8);
		}

		private void SetPlanValues(ts_DataMasterPlan plan)
		{
			var setting = new MasterPlanSettings
			{
				Times = {
					new MasterPlanTimes{TimeStart = ts_DateTime.GetTime(0, 0), TimeTypeStart = MasterPlanTimeType.Time, TimeEnd = ts_DateTime.GetTime(0, 0), TimeTypeEnd = MasterPlanTimeType.NextDay}
				},
				ShowMultiProductionFilter = false,
				DisableCastCheck = false,
				HighlightChanges = false,
				ShowVariantFilter = false,
				WithProductionFilter = false,
				Grouping = MasterplanGrouping.ActivityType
			};
			// The same settings object is assigned to all three properties, so a later change
			// through one of them shows in the others.
			plan.PlanSettings = setting;
			plan.MasterPlanSettings = setting;
			plan.DayBasedActivityPlanSettings = setting;
		}
	}
}
