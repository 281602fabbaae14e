/*
 * Sets up a new production plan over rehearsals and public rehearsals, with a page header, a
 * production column, a performance count and a column that groups activities of the Performance
 * category.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Res = Jalbeno.Dispo.Properties.Resources;
using ProductionPlanCreator = Jalbeno.Dispo.ProductionPlanCreator;

namespace Jalbeno.Core
{
    [UsedImplicitly]
    public class PerformanceOverviewTemplate : Jalbeno.Dispo.IProductionPlanTemplate
    {
        public string Name => Res.PerformanceOverviewTemplate_Name;

        public string Description => string.Empty;

        public void CreateNewProductionPlan(ts_DataProductionPlan plan)
        {
            // Performance is not in this list; it reaches the plan only as the argument of the
            // grouped column below.
            plan.ActivityTypeCategories = new List<ActivityTypeCategory> { ActivityTypeCategory.Rehearsal, ActivityTypeCategory.PublicRehearsal };

            ProductionPlanCreator.SetPageHeaderSettings(plan, Name);

            ProductionPlanCreator.CreateProductionCol(plan);

            ProductionPlanCreator.CreatePerformanceCountCol(plan);

            ProductionPlanCreator.CreateGroupedActivitiesColumn(plan, 100, ActivityTypeCategory.Performance);

        }
    }
}
