/*
 * Computes departure and arrival offsets in minutes for a journey, with the sign set by
 * JourneyDirectionIsOutward. Both methods take the travel minutes from the caller, not from
 * ExactJourneyTimeMinutes.
 */
using System;
using Jalbeno.Framework;

namespace Jalbeno.Data.Models
{
    public partial class JourneyTimetable
    {
        /// <summary>
        /// With OffsetMinutes 75 and 45 travel minutes, an outward journey departs at -120, while a
        /// return journey departs at 75 and arrives at 120.
        /// </summary>
        public int DepartureOffsetMinutes(int defaultStageTravelMinutes)
        {
            // For outward journeys the offset and the travel time are added and then negated, so
            // positive inputs give a negative result.
            if (this.JourneyDirectionIsOutward) return -1 * (this.OffsetMinutes + defaultStageTravelMinutes);
            return this.OffsetMinutes;
        }
        /// <summary>
        /// Outward arrival is -offset, for example -75 + 45 = -30. Return arrival is offset + travel.
        /// Arrival is the departure offset plus the travel minutes.
        /// </summary>
        public int ArrivalOffsetMinutes(int defaultStageTravelMinutes)
        {
            if (this.JourneyDirectionIsOutward) return -1 * this.OffsetMinutes;
            return this.OffsetMinutes + defaultStageTravelMinutes;
        }

        public int JourneyTimetableId { get; set; }
        public int ActivityId { get; set; }
        public short? PersonCount { get; set; }
        public int JourneyGroupId { get; set; }
        public bool JourneyDirectionIsOutward { get; set; }
        public DateTime Lm { get; set; }
        public int? Um { get; set; }
        public DateTime Lc { get; set; }
        public int? Uc { get; set; }
        public short? ExactJourneyTimeMinutes { get; set; }
        public short OffsetMinutes { get; set; }

        public virtual Activity Activity { get; set; }
        public virtual JourneyGroup JourneyGroup { get; set; }
    }
}
