using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// What a timed section of an activity holds: entries of the production's time flow. Stored (ActivityScenes.PartContent)
    /// as the entries' ProductionTimeFlowIds separated by ';'.
    /// </summary>
    public class ActivitySectionContent
    {
        public ActivitySectionContent(IEnumerable<ActivitySectionPart> parts) { Parts = parts.ToList(); }

        /// <summary>The section that is the time-flow entry itself.</summary>
        public ActivitySectionContent(ts_DataProductionTimeFlow timeFlow, ts_DataActivity activity)
            : this(timeFlow == null ? Enumerable.Empty<ActivitySectionPart>() : new[] { new ActivitySectionPart(timeFlow) }) { Activity = activity; }

        public ts_DataActivity Activity { get; }
        public IList<ActivitySectionPart> Parts { get; }

        /// <summary>The content stored in PartContent; ids that name no entry are skipped.</summary>
        public static ActivitySectionContent Parse(string partContent)
        {
            var ids = (partContent ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(s => int.TryParse(s, out var id) ? id : (int?)null).Where(id => id != null);
            return new ActivitySectionContent(ids
                .Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProductionTimeFlow_C, ts_DataProductionTimeFlow>(id))
                .Where(f => f != null).Select(f => new ActivitySectionPart(f)));
        }

        /// <summary>The text stored in PartContent.</summary>
        public string ToPartContent() => string.Join(";", Parts.Select(p => p.ProductionTimeFlowId));

        public override string ToString() => string.Join(", ", Parts.Select(p => p.ToString()));
    }
}
