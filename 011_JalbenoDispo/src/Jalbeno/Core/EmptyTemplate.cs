/*
 * Sets up a new line-per-day plan with bare settings and one column that has an empty caption.
 * CreateNewLinePerDayPlan first replaces the plan's settings, then adds the column through an
 * EmptyListCreator.
 */
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core
{
    [UsedImplicitly]
    public class EmptyTemplate : Jalbeno.Dispo.ILinePerDayPlanTemplate
    {
        public string Name => Resources.EmptyTemplate_Name;

        public string Description => string.Empty;

        public void CreateNewLinePerDayPlan(ts_DataMasterPlan plan)
        {
            SetPlanValues(plan);

            AddColumns(plan);

        }

        private static void AddColumns(ts_DataMasterPlan plan)
        {
            var listCreator = new EmptyListCreator();          
            listCreator.CreateColumn(plan, string.Empty, 8);
        }

        private void SetPlanValues(ts_DataMasterPlan plan)
        {
            var settings = new MasterPlanSettings();
            // Adds to the Times list the new settings object already holds: one slot from a fixed
            // midnight start to midnight of the next day, so the whole day forms a single block.
            settings.Times.Add(new MasterPlanTimes() { TimeStart = ts_DateTime.GetTime(0, 0), TimeTypeStart = MasterPlanTimeType.Fixed, TimeEnd = ts_DateTime.GetTime(0, 0), TimeTypeEnd = MasterPlanTimeType.NextDay });

            settings.ShowMultiProductionFilter = false;
            settings.DisableCastCheck = false;
            settings.HighlightChanges = false;
            settings.ShowVariantFilter = false;
            settings.WithProductionFilter = false;
            settings.DisableCastCheck = false;
            settings.Grouping = MasterplanGrouping.Day;

            // One settings object backs all three properties, so a later change made through any
            // of them shows in the other two.
            plan.PlanSettings = settings;
            plan.MasterPlanSettings = settings;
            plan.DayBasedActivityPlanSettings = settings;
        }
    }
}
