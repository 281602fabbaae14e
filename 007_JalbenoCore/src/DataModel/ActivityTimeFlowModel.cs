/*
 * Builds the ordered timeline of production sections for one activity. ActivityTimeflowModel walks
 * the production's time flows in Position order and wraps each chosen section in an
 * ActivityTimeFlowElement, passing a running minute offset so each element knows its start
 * relative to the activity's start time. Activities that are neither end rehearsals nor
 * performances keep only sections sharing a part with their casted scenes, while those two types
 * keep every section.
 */
using Jalbeno.DataClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.DataModel
{
    public class ActivityTimeFlowElement : IComparable
    {
        /// <summary>
        /// Casts keeps only cast entries whose role speaks in at least one scene of this section,
        /// so roles silent in every scene drop out. The Where is deferred, so activity.Cast is read
        /// again each time Casts is enumerated.
        /// </summary>
        public ActivityTimeFlowElement(ts_DataProductionTimeFlow dataProductionTimeFlow, ts_DataActivity activity, int startOffset)
        {
            Scenes = dataProductionTimeFlow.Scenes;
            HashSet<int> roleSet = Scenes.SelectMany(n => n.RoleScenes.Where(r => !r.IsSilent).Select(m => m.RoleId)).ToHashSet();
            Casts = activity.Cast.Where(c => roleSet.Contains(c.RoleId));
            StartOffset = startOffset;
            // The offset counts minutes: a 19:00 activity start with offset 30 gives 19:30.
            StartTime = activity.StartTime.AddMinutes(startOffset);
            Name = dataProductionTimeFlow.NameOrContent;
            NameWithDescription = dataProductionTimeFlow.NameWithDescription;
            Position = dataProductionTimeFlow.Position;
            IsPause = dataProductionTimeFlow.IsPause;
        }

        public bool IsPause { get; }
        public string NameWithDescription { get; }
        public int Position { get; }

        public SceneList Scenes { get; }
        public IEnumerable<ts_DataCast> Casts { get; }

        public int StartOffset { get; }
        public DateTime StartTime { get; }
        public string Name { get; }

        /// <summary>
        /// Orders by Position, then by StartOffset within equal positions. A null or non-element
        /// argument makes this instance sort after it.
        /// </summary>
        public int CompareTo(object? obj)
        {
            if (obj == null) return 1;

            ActivityTimeFlowElement? otherTime = obj as ActivityTimeFlowElement;
            if (otherTime != null)
            {
                if (otherTime.Position < Position)
                    return 1;
                if (otherTime.Position > Position)
                    return -1;

                if (otherTime.Position == Position)
                {
                    if (otherTime.StartOffset == StartOffset)
                        return 0;
                    if (otherTime.StartOffset >= StartOffset)
                        return -1;
                    return 1;
                }
            }
            return 1;
        }
    }

    public class ActivityTimeflowModel : SortedList<ActivityTimeFlowElement>
    {
        public ActivityTimeflowModel(ts_DataActivity activity)
        {

            var productionTimeFlows = activity.Production.ProductionTimeFlows.OrderBy(n => n.Position);

            // Each kept section advances the offset by at least one minute, so a zero-length
            // section still gets its own start: durations 0, 15 and 10 give offsets 0, 1 and 16.
            int startOffset = 0;
            if (!activity.ActivityType.IsEndRehearsal && !activity.ActivityType.IsPerformance)
            {
                var casted = activity.CastedScenes.SelectMany(n => n.Content.Parts);

                foreach (ts_DataProductionTimeFlow productionTimeFlow in productionTimeFlows)
                {
                    // Skipped sections do not advance the offset, so the kept sections are packed
                    // back to back.
                    if (new ActivitySectionContent(productionTimeFlow, activity).Parts.Any(p => casted.Contains(p)))
                    {
                        Add(new ActivityTimeFlowElement(productionTimeFlow, activity, startOffset));
                        startOffset += Math.Max(productionTimeFlow.Duration, 1);
                    }
                }
            }
            else
            {
                foreach (ts_DataProductionTimeFlow productionTimeFlow in productionTimeFlows)
                {
                    Add(new ActivityTimeFlowElement(productionTimeFlow, activity, startOffset));
                    startOffset += Math.Max(productionTimeFlow.Duration, 1);
                }
            }
        }
    }

}
