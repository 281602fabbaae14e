/*
 * Splits a production's time flows into runs of consecutive pause or non-pause entries. Each run
 * becomes a part whose start is the default performance start plus the minutes of all earlier
 * flows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.DataModel
{
    public class PerformancePart
    {
        /// <summary>
        /// An empty list leaves every property at its default. Otherwise start, end and duration
        /// come from flow durations in minutes.
        /// </summary>
        private PerformancePart(IList<ts_DataProductionTimeFlow> timeFlows)
        {
            if (timeFlows.Count > 0)
            {
                var first = timeFlows.First();
                var production = first.Production;
                // Earlier flows are those not in this run whose Position is at most the run's
                // lowest Position.
                var remainingTimeFlows = production.ProductionTimeFlows.Except(timeFlows).Where(f => f.Position <= timeFlows.Min(t => t.Position)).ToList();
                // With a 19:00 start and flows 1 (60 min, play), 2 (20 min, pause) and 3 (45 min,
                // play), part 3 starts at 20:20 and ends at 21:05.
                DateTime start = remainingTimeFlows.Count == 0 ? production.DefaultPerformanceStartTime : production.DefaultPerformanceStartTime.AddMinutes(remainingTimeFlows.Sum(f => f.Duration));
                var duration = timeFlows.Sum(f => f.Duration);
                DateTime end = start.AddMinutes(duration);
                Start = start;
                End = end;
                Duration = duration;
                Name = timeFlows.JoinToString(" + ", true, a => a.NameOrContent, string.Empty);
                // All flows in a run share the same IsPause, so the first one stands for the run.
                IsPause = first.IsPause;
            }
        }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public int Duration { get; set; }

        public string Name { get; set; }

        public bool IsPause { get; set; }

        public static IList<PerformancePart> GetPerformanceParts(ts_DataProduction production)
        {
            List<PerformancePart> retVal = new List<PerformancePart>();
            bool lastIsPause = false;
            List<ts_DataProductionTimeFlow> actualList = new List<ts_DataProductionTimeFlow>();
            foreach (ts_DataProductionTimeFlow timeFlow in production.ProductionTimeFlows)
            {
                // A switch between pause and non-pause closes the current run. If the first flow
                // is a pause, the run passed here is empty.
                if (timeFlow.IsPause != lastIsPause)
                {
                    retVal.Add(new PerformancePart(actualList));
                    actualList = new List<ts_DataProductionTimeFlow>();
                    lastIsPause = timeFlow.IsPause;
                }
                actualList.Add(timeFlow);

            }
            // Adds the last open run, which the loop never closes.
            if (actualList.Count > 0)
            {
                retVal.Add(new PerformancePart(actualList));
            }

            return retVal;
        }
    }
}
