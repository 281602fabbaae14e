using System;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Framework.Annotations;
using System.Xml.Serialization;

namespace Jalbeno.Core.Management.Options
{
    /// <summary>
    /// Stellt Applikationseinstellungen für das PlanModule bereit.
    /// </summary>
    [XmlRoot]
    [SettingsInfo("DispositionSettings", "Main")]
    public class DispositionSettings
    {
        /// <summary>
        /// Each minutes field is the serialized value, and its setter also refreshes the matching
        /// TimeSpan property, which is not serialized.
        /// </summary>
        private int m_dayStartOffsetMinutes;
        private int m_nightRestPeriodMinutes;
        private int m_maxDailyWorkingTime;
        private int m_restPeriodBeforeRehearsalMinutes;
        private int m_restPeriodBeforePerformanceMinutes;
        private int m_restPeriodBeforeTourPerformanceMinute;

        /// <summary>
        /// Einstellungen
        /// </summary>
        public DispositionSettings()
        {
            // Defaults are 3 hours (180) before tour performances and rehearsals, 4 hours (240)
            // before performances, and 11 hours (660) of night rest. They go through the
            // properties so the TimeSpan twins match.
            RestPeriodBeforeTourPerformanceMinutes = 180;
            RestPeriodBeforeRehearsalMinutes = 180;
            RestPeriodBeforePerformanceMinutes = 240;
            NightRestPeriodMinutes = 660;
        }
        /// <summary>
        /// tägliche Zeitverschiebung bezogen auf den Tagesanfang
        /// </summary>
        public int DayStartOffsetMinutes
        {
            get => m_dayStartOffsetMinutes;
            set
            {
                m_dayStartOffsetMinutes = value;
                // This keeps DayStartOffset in step; for example 90 gives 01:30:00, and a negative
                // value gives a negative TimeSpan.
                DayStartOffset = TimeSpan.FromMinutes(value);
            }
        }

        public int FirstStudyCastRank { get; set; }
        public bool AbsenceValuesByActivity { get; set; }

        /// <summary>
        ///    Ruhezeit in Minuten vor Vorstellungen
        /// </summary>
        public int RestPeriodBeforePerformanceMinutes
        {
            get => m_restPeriodBeforePerformanceMinutes;
            set
            {
                m_restPeriodBeforePerformanceMinutes = value;
                RestPeriodBeforePerformance = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// Ruhezeit in Minuten vor Proben
        /// </summary>
        public int RestPeriodBeforeRehearsalMinutes
        {
            get => m_restPeriodBeforeRehearsalMinutes;
            set
            {
                m_restPeriodBeforeRehearsalMinutes = value;
                RestPeriodBeforeRehearsal = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// Ruhezeit in Minuten vor Tournee-Vorstellungen
        /// </summary>
        public int RestPeriodBeforeTourPerformanceMinutes
        {
            get => m_restPeriodBeforeTourPerformanceMinute;
            set
            {
                m_restPeriodBeforeTourPerformanceMinute = value;
                RestPeriodBeforeTourPerformance = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// Mindestruhezeit zwischen Tagen in Minuten
        /// </summary>
        public int NightRestPeriodMinutes
        {
            get => m_nightRestPeriodMinutes;
            set
            {
                m_nightRestPeriodMinutes = value;
                NightRestPeriod = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// maximal erlaubte Arbeitszeit in Minuten für einen Tag
        /// </summary>
        public int MaxDailyWorkingMinutes
        {
            get => m_maxDailyWorkingTime;
            set
            {
                m_maxDailyWorkingTime = value;
                // For example, 600 minutes gives a MaxDailyWorkingTime of 10:00:00. Without a
                // stored value both stay zero.
                MaxDailyWorkingTime = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// gibt an, ob räumliche Überschneidungen erlaubt sind
        /// </summary>
        public bool AllowRoomOverlappings { get; set; }

        /// <summary>
        /// gibt an, ob Informationen über optionale Überschneidungen angezeigt werden sollten
        /// </summary>
        public bool ShowOptionalOverlappingsInfo { get; set; }

        public bool IgnoreManualCasts { get; set; }


        /// <summary>
        /// tägliche Zeitverschiebung bezogen auf den Tagesanfang als Timespan
        /// </summary>
        [XmlIgnore]
        public TimeSpan DayStartOffset { get; private set; }

        /// <summary>
        /// The TimeSpan twins are derived only from the minutes properties. XmlIgnore keeps them
        /// out of the stored XML, and their private setters leave the minutes setters as the only
        /// way to change them.
        /// </summary>
        [XmlIgnore]
        public TimeSpan RestPeriodBeforePerformance { get; private set; }

        [XmlIgnore]
        public TimeSpan RestPeriodBeforeRehearsal { get; private set; }

        [XmlIgnore]
        public TimeSpan RestPeriodBeforeTourPerformance { get; private set; }

        [XmlIgnore]
        public TimeSpan NightRestPeriod { get; private set; }

        [XmlIgnore]
        public TimeSpan MaxDailyWorkingTime { get; private set; }
    }
}
