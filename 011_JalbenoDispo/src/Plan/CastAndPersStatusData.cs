using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>
    /// Daten für Körperschaften, welche in der CastAndPersStatusListe stehen.
    /// </summary>
    public class CastAndPersStatusData
    {
        /// <summary>
        /// Gruppierungswert, für welchen der Rollenstatus berechnet wird: PersonLink
        /// </summary>
        public object GroupingKey { get; set; }
        /// <summary>
        /// Alle Rollenstati dieser Person
        /// </summary>
        public IList<ts_DataPersStatus> PersStatus { get; set; }
        /// <summary>
        /// Alle Tätigkeiten innerhalb des gewählten Zeitraums
        /// </summary>
        public IList<ActivityCastData> ActivityCastData { get; set; }
        /// <summary>
        /// Gewählter Zeitraum
        /// </summary>
        public Zeitraum Period { get; set; }
        /// <summary>
        /// Anzahl Vorstellungen seit Saisonbeginn.
        /// </summary>
        private int? m_count;
        /// <summary>
        /// Anzahl Vorstellungen seit Saisonbeginn.
        /// </summary>
        public int CountPerformanceFromSeasonStart
        {
            // The count is computed on first read and then cached in m_count, so later changes to
            // GroupingKey or Period are not reflected in the value returned.
            get
            {
                // Only a real database result is cached. The early zero returns below leave
                // m_count empty, so those checks run again on every read.
                if (m_count.HasValue) return m_count.Value;

                if (GroupingKey == null) return 0;

                // The grouping key can hold something other than a person. Any non-person key
                // counts as zero performances.
                var person = GroupingKey as ts_DataPerson;
                if (person == null) return 0;

                // The season is chosen by the start of the period only. A period that runs into a
                // later season is still counted from the first season's start.
                var season = ts_DataSeason_C.GetSeasonFromDate(Period.Start);
                if (season == null) return 0;

                // The range reaches from the season start to the end of the chosen period. For a
                // period from mid-December to the end of January in a season starting in
                // September, performances from September onward are counted.
                m_count = ts_DataCast_C.GetCountOfScheduledPerformances(person, new Zeitraum(season.Start, Period.End));
                return m_count.Value;
            }
        }
    }
}
