using System;
using System.Xml.Serialization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A slot of the day, from StartMinutes to EndMinutes (an end not after the start runs past midnight).</summary>
    public class DayTimePartitionPeriod
    {
        public int StartMinutes { get; set; }
        public int EndMinutes { get; set; }
        /// <summary>How a printed roster aligns the text of a shift starting in the slot.</summary>
        public Jalbeno.Framework.Enums.HAlign TextAlign { get; set; }

        [XmlIgnore]
        public TimeRange Period => new TimeRange(StartMinutes, EndMinutes);

        public bool Contains(TimeSpan timeOfDay)
        {
            var minutes = (int)timeOfDay.TotalMinutes;
            return EndMinutes > StartMinutes ? minutes >= StartMinutes && minutes < EndMinutes : minutes >= StartMinutes || minutes < EndMinutes;
        }
    }
}
