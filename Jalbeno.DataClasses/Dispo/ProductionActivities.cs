using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The activities of a production in a period, by start, with the first rehearsal and performance.</summary>
    public class ProductionActivities
    {
        public ProductionActivities(IEnumerable<ts_DataActivity> activities)
        {
            Activities = activities.OrderBy(n => n.Start).ThenBy(n => n.ActivityId).ToList();
        }

        public IList<ts_DataActivity> Activities { get; }
        /// <summary>The first rehearsal (not before an audience), if any.</summary>
        public ts_DataActivity FirstRehearsal => Activities.FirstOrDefault(n => n.ActivityType?.IsInternalRehearsal == true);
        public ts_DataActivity FirstPerformance => Activities.FirstOrDefault(n => n.ActivityType?.IsPerformance == true);
        /// <summary>The day of the first performance (MinValue when there is none).</summary>
        public DateTime FirstPerformanceDate => FirstPerformance?.Date ?? DateTime.MinValue;
    }
}
