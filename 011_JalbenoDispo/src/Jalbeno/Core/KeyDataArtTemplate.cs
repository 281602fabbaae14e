/*
 * Sets up a new production plan for rehearsals only: it replaces the category list, sets the page
 * header from the template name, and adds production, empty, premiere, rehearsal, stage rehearsal,
 * running-number and performance-count columns through the static ProductionPlanCreator helpers,
 * in that call order.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using static Jalbeno.Dispo.ProductionPlanCreator;
using Jalbeno.Framework.Annotations;
using Res = Jalbeno.Dispo.Properties.Resources;

namespace Jalbeno.Core
{
    public class KeyDataArtTemplate : Jalbeno.Dispo.IProductionPlanTemplate
    {
        public string Name => Res.KeyDataArtTemplate_Name;

        public string Description => Res.KeyDataArtTemplate_Description;

        public void CreateNewProductionPlan(ts_DataProductionPlan plan)
        {
            // A new list is assigned, so any categories the plan held before are dropped.
            plan.ActivityTypeCategories = new List<ActivityTypeCategory> { ActivityTypeCategory.Rehearsal };

            SetPageHeaderSettings(plan, Name);

            CreateProductionCol(plan);

            CreateEmptyCol(plan, 35);

            CreatePremiereStageCol(plan);

            CreatePremiereDateCol(plan);

            CreateRehearsalStartCol(false, plan);

            CreateRehearsalPeriodCol(plan);

            CreateStageRehearsalCol(plan);

            CreateColsForRunningNumbers(plan);

            CreatePerformanceCountCol(plan);
        }
    }
}
