using Jalbeno.Core.Plan;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>
    /// The configuration of an activity based plan kind (master plan, activity list, calendar, production plan, cast and
    /// absence plan): its settings pages and fields, and the builder that fills its document.
    /// </summary>
    public interface IActivityBasedPlanGeneratorConfiguration : IPlanGeneratorConfiguration<ts_DataActivityBasedPlanBase>
    {
        IDocumentBuilder<ts_DataActivityBasedPlanBase> GetBuilder();
    }
}
