/*
 * Defines a line-per-day plan template: a localized, non-null Name and Description, and
 * CreateNewLinePerDayPlan, which configures a given non-null ts_DataMasterPlan.
 */
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Plan.LinePerDayPlanTempülate
{
    public interface ILinePerDayPlanTemplate
    {
        [LocalizationRequired, NotNull]
        string Name { get; }

        [LocalizationRequired, NotNull]
        string Description { get; }

        void CreateNewLinePerDayPlan([NotNull] ts_DataMasterPlan plan);
    }
}
