/*
 * Defines a production plan template: a localized, non-null Name and Description, and
 * CreateNewProductionPlan, which configures a given non-null ts_DataProductionPlan.
 */
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.ProductionPlanTemplates
{
    public interface IProductionPlanTemplate
    {
        [LocalizationRequired, NotNull]
        string Name { get; }

        [LocalizationRequired, NotNull]
        string Description { get; }

        void CreateNewProductionPlan([NotNull] ts_DataProductionPlan plan);
    }
}
