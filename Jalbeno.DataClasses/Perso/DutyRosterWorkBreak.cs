using System;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A break entered on a roster day: its start (time of day), length and whether it is paid.</summary>
    public class DutyRosterWorkBreak
    {
        public DutyRosterWorkBreak() { }

        /// <summary>The break of a work block.</summary>
        public DutyRosterWorkBreak(ts_DataDutyRoster.BreakData breakData)
        {
            StartTime = breakData.Period.Start.TimeOfDay;
            Duration = breakData.Period.End - breakData.Period.Start;
            IsPaid = breakData.IsPaidBreak;
        }

        public int StartMinutes { get; set; }
        public int DurationMinutes { get; set; }
        public bool IsPaid { get; set; }

        [XmlIgnore]
        public TimeSpan StartTime { get => TimeSpan.FromMinutes(StartMinutes); set => StartMinutes = (int)value.TotalMinutes; }
        [XmlIgnore]
        public TimeSpan Duration { get => TimeSpan.FromMinutes(DurationMinutes); set => DurationMinutes = (int)value.TotalMinutes; }
    }
}
