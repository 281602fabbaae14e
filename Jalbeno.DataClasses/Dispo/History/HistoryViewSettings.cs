using System;
using System.Collections.Generic;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo.History
{
    /// <summary>What a history view shows: which histories, the activities' days, the time of the changes and the kinds of entries.</summary>
    public class HistoryViewSettings
    {
        public CastOrActivities Source { get; set; } = CastOrActivities.Both;
        /// <summary>The days of the changed activities (null for all).</summary>
        public Zeitraum? ActivityPeriod { get; set; }
        /// <summary>When the changes were made (null for any time).</summary>
        public Zeitraum? ChangePeriod { get; set; }
        public bool ShowNew { get; set; } = true;
        public bool ShowChanged { get; set; } = true;
        public bool ShowDeleted { get; set; } = true;
        public bool ShowManual { get; set; } = true;
        /// <summary>Also entries not marked relevant.</summary>
        public bool ShowIrrelevant { get; set; }

        private HistoryEntryFilter GetFilter()
        {
            var modes = new List<XHMode>();
            if (ShowNew) modes.Add(XHMode.TS_XHMode_new);
            if (ShowChanged) modes.Add(XHMode.TS_XHMode_mod);
            if (ShowDeleted) modes.Add(XHMode.TS_XHMode_del);
            if (ShowManual) modes.Add(XHMode.TS_XHMode_man);
            return new HistoryEntryFilter { ActivityPeriod = ActivityPeriod, ChangePeriod = ChangePeriod, Modes = modes, OnlyRelevant = !ShowIrrelevant };
        }

        public HistoryEntryFilter GetCastHistoryFilter() => GetFilter();
        public HistoryEntryFilter GetActivityHistoryFilter() => GetFilter();
    }
}
