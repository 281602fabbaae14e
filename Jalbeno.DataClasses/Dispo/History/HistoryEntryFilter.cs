using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo.History
{
    /// <summary>Selects history entries (of the cast or the activity history) by activity date, time of change, kind and relevance, newest first.</summary>
    public class HistoryEntryFilter : ts_DataFilter
    {
        /// <summary>The days of the changed activities.</summary>
        public Zeitraum? ActivityPeriod { get; set; }
        /// <summary>When the entries were made.</summary>
        public Zeitraum? ChangePeriod { get; set; }
        /// <summary>The kinds of entries; null for all.</summary>
        public IList<XHMode> Modes { get; set; }
        public bool OnlyRelevant { get; set; }
        /// <summary>Read the current user's acknowledgements along with the entries.</summary>
        public bool PreLoadConfirmations { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (ActivityPeriod is Zeitraum a) q.Where($"{q.C("Date")} >= {q.P(a.Start.Date)} AND {q.C("Date")} <= {q.P(a.End)}");
            if (ChangePeriod is Zeitraum c) q.Where($"{q.C("LC")} >= {q.P(c.Start)} AND {q.C("LC")} <= {q.P(c.End)}");
            if (Modes != null) q.In("Xhmode", Modes.Select(n => (byte)n));
            if (OnlyRelevant) q.Equal("Xhrelevant", true);
            q.OrderBy = $"{q.C("LC")} DESC";
        }
    }
}
