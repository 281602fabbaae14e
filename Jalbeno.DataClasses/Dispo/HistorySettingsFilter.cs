using System;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Which history entries of an activity are read: those of the activity made since Date (a field's settings).</summary>
    public class HistorySettingsFilter
    {
        /// <summary>Entries made from this moment on.</summary>
        [XmlIgnore]
        public DateTime Date { get; set; }
        /// <summary>The activity whose history is read.</summary>
        [XmlIgnore]
        public ts_DataActivity Activity { get; set; }

        public ts_DataFilter GetActivityHistoryFilter() => new EntriesFilter(this);
        public ts_DataFilter GetCastHistoryFilter() => new EntriesFilter(this);

        private sealed class EntriesFilter : ts_DataFilter
        {
            private readonly int? m_activityId;
            private readonly DateTime m_since;
            public EntriesFilter(HistorySettingsFilter settings) { m_activityId = settings.Activity?.ActivityId; m_since = settings.Date; }
            protected internal override void Apply(ts_Query q)
            {
                if (m_activityId != null) q.Equal("ActivityId", m_activityId);
                if (m_since > DateTime.MinValue) q.Where($"{q.C("LC")} >= {q.P(m_since)}");
                q.OrderBy = $"{q.C("LC")} DESC";
            }
        }
    }
}
