/*
 * Sets up a new production plan for rehearsals only, with a page header named after the template
 * and a fixed run of columns built by the static ProductionPlanCreator helpers. It takes the same
 * steps as KeyDataArtTemplate, in the same order.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using static Jalbeno.Dispo.ProductionPlanCreator;
using Jalbeno.Framework.Annotations;
using Res = Jalbeno.Dispo.Properties.Resources;

namespace Jalbeno.Core
{
    public class KeyDataArtPlanWithRehearsalCountTemplate : Jalbeno.Dispo.IProductionPlanTemplate
    {
        public string Name => Res.KeyDataArtPlanWithRehearsalCountTemplate_Name;

        public string Description => string.Empty;

        public void CreateNewProductionPlan(ts_DataProductionPlan plan)
        {
            plan.ActivityTypeCategories = new List<ActivityTypeCategory> { ActivityTypeCategory.Rehearsal };

            SetPageHeaderSettings(plan, Name);

            CreateProductionCol(plan);

            CreateEmptyCol(plan, 35);

            CreatePremiereStageCol(plan);

            CreatePremiereDateCol(plan);

            // Passing true is the one step that differs from KeyDataArtTemplate, which passes
            // false here.
            CreateRehearsalStartCol(true, plan);

            CreateRehearsalPeriodCol(plan);

            CreateStageRehearsalCol(plan);

            CreateColsForRunningNumbers(plan);

            CreatePerformanceCountCol(plan);
        }
    }
}
