using Microsoft.Extensions.DependencyInjection;
using Jalbeno.Core;
using Jalbeno.Core.DataModel;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Plan;
using Jalbeno.Framework.Document;

namespace Jalbeno.ApiServer.SchedulePlans
{
    internal partial class PlanBuilder
    {
        /// <summary>
        /// Fills a new document with the plan over the period, through the generator configuration of the plan's kind
        /// (master plan, activity list, production plan): its new settings for the period, limited to the production
        /// when one is given, and its document builder.
        /// </summary>
        private TsDocument CreateActivityBasedPlanDocument(ts_DataUser currentUser, ts_DataActivityBasedPlanBase plan, Data.DateOnlyPeriod datePeriod, int? productionId)
        {
            IActivityBasedPlanGeneratorConfiguration configuration = plan switch
            {
                ts_DataMasterPlan => m_provider.GetRequiredService<ActivityPlanGeneratorConfiguration>(),
                ts_DataActivityPlan => m_provider.GetRequiredService<ActivityListGeneratorConfiguration>(),
                ts_DataProductionPlan => m_provider.GetRequiredService<ProductionPlanGeneratorConfiguration>(),
                _ => throw new NotFoundException($"Plan '{plan.Name}' (type {plan.PlanArtId}) is not defined."),
            };

            var settings = configuration.CreateNewSettings(plan, datePeriod.ToDate_DateTimePeriod());
            var production = productionId.HasValue
                ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(productionId.Value)
                : null;
            if (production != null)
            {
                switch (settings)
                {
                    case MasterPlanReportSettings masterPlanSettings:
                        masterPlanSettings.Production = production;
                        break;
                    case ActivityListReportSettings activityListSettings:
                        activityListSettings.Production = production;
                        break;
                }
            }

            var document = new TsDocument();
            configuration.GetBuilder().FillDocument(document, plan, settings);
            return document;
        }
    }
}
