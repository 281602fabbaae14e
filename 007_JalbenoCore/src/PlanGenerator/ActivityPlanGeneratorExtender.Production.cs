using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.PlanGenerator
{
    public partial class ActivityPlanGeneratorExtender
    {
        /// <summary>
        /// Whether the activity belongs to the plan's production or to one of the productions linked to it by
        /// production parts.
        /// </summary>
        private bool GetIsProductionPlanProduction(IActivity activity, HashSet<int> productionsToCheck)
        {
            return activity.ProductionId == m_settings.Production.ProductionId || productionsToCheck.Contains(activity.ProductionId);
        }
    }
}
