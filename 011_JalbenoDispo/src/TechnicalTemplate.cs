/*
 * Supplies a production plan template limited to technical job activities: CreateNewProductionPlan
 * sets that category, a page header built from the template name and landscape pages, then calls
 * the ProductionPlanCreator column builders in a fixed sequence on the same plan.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo
{
	[UsedImplicitly]
	public class TechnicalTemplate : IProductionPlanTemplate
	{
		public string Name => Resources.TechnicalTemplate_Name;

		public string Description => string.Empty;

		public void CreateNewProductionPlan(ts_DataProductionPlan plan)
		{
			// Replaces any category list already on the plan, so that only technical jobs remain.
			plan.ActivityTypeCategories = new List<ActivityTypeCategory> { ActivityTypeCategory.TechnicalJob };
			ProductionPlanCreator.SetPageHeaderSettings(plan, Name);
			plan.PlanSettings.PageSettings.LandScape = true;

			ProductionPlanCreator.CreateProductionCol(plan);
			ProductionPlanCreator.CreateEmptyCol(plan, 35);
			ProductionPlanCreator.CreatePremiereStageCol(plan);
			ProductionPlanCreator.CreatePremiereDateCol(plan);
			ProductionPlanCreator.CreateMockUpSetRehearsal(plan);
			ProductionPlanCreator.CreateRehearsalStartCol(withCount: false, plan);
			ProductionPlanCreator.CreateTechnicalCol(plan);
			ProductionPlanCreator.CreateRehearsalPeriodCol(plan);
			ProductionPlanCreator.CreateStageRehearsalCol(plan);
			ProductionPlanCreator.CreateColsForRunningNumbers(plan);
			ProductionPlanCreator.CreatePerformanceCountCol(plan);
		}
	}
}
