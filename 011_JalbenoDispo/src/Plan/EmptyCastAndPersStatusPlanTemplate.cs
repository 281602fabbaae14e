/*
 * Supplies a plan template that leaves a new plan exactly as it was received; only its name and
 * description, read from resources, set it apart.
 */
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Plan.CastAndPersStatusPlan;

namespace Jalbeno.Dispo.Plan
{
    public class EmptyCastAndPersStatusPlanTemplate : ICastAndPersStatusPlanTemplate
    {
        public string Name { get { return Properties.Resources.EmptyCastAndPersStatusPlanTemplate_Name; } }

        public string Description { get { return Properties.Resources.EmptyCastAndPersStatusPlanTemplate_Description; } }

        /// <summary>
        /// Whatever plan is passed in, including null, is neither read nor changed.
        /// </summary>
        public void CreateNewActivityList(ts_DataCastAndPersStatusPlan plan)
        {
            // Do nothing
        }
    }
}
