/*
 * Pairs an activity with the jobs it yields for a given set of role types, computed once when the
 * pair is built.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;


namespace Jalbeno.Perso.EinsatzPlan
{
    public class ActivityWithJobs
    {
        public ActivityWithJobs(ts_DataActivity activity, HashSet<ts_DataRoleType> roleTypes)
        {
            Activity = activity;
            Jobs = activity.GetActivityJobs(roleTypes);
        }

        public ts_DataActivity Activity { get; }
        /// <summary>
        /// Settable, so the job list can be swapped later without recomputing it from Activity.
        /// </summary>
        public IList<ActivityJob> Jobs { get; set; }
    }
}
