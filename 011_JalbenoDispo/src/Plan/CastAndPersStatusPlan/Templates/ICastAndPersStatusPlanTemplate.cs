/*
 * Defines a cast and personnel status plan template: a localized, non-null Name and Description,
 * and CreateNewActivityList, which configures a given non-null ts_DataCastAndPersStatusPlan.
 */
using Jalbeno.DataClasses.Plan.CastAndPersStatusPlan;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Plan.CastAndPersStatusPlan.Templates
{
    public interface ICastAndPersStatusPlanTemplate
    {
        [LocalizationRequired, NotNull]
        string Name { get; }

        [LocalizationRequired, NotNull]
        string Description { get; }

        void CreateNewActivityList([NotNull] ts_DataCastAndPersStatusPlan plan);
    }
}
