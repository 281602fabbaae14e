using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo.Timetable
{
    /// <summary>
    /// One leg (outward or return) a journey group travels for an activity away from the house (table JourneyTimetables).
    /// The outward leg leaves OffsetMinutes plus the stage's travel time before the start; the return leg leaves
    /// OffsetMinutes after the end and arrives the travel time later (an exact journey time replaces the stage's).
    /// </summary>
    [ts_Table("JourneyTimetableId", "JourneyTimetables", "JourneyTimetable")]
    public class ts_DataJourneyTimetable : ts_DataBase
    {
        public int JourneyTimetableId => Get<int>("JourneyTimetableId");
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int JourneyGroupId { get => Get<int>("JourneyGroupId"); set => Set("JourneyGroupId", value); }
        public short? PersonCount { get => Get<short?>("PersonCount"); set => Set("PersonCount", value); }
        public int NumberOfPersons => PersonCount ?? 0;
        public bool JourneyDirectionIsOutward { get => Get<bool>("JourneyDirectionIsOutward"); set => Set("JourneyDirectionIsOutward", value); }
        public JourneyDirection Direction
        {
            get => JourneyDirectionIsOutward ? JourneyDirection.Going : JourneyDirection.Returning;
            set => JourneyDirectionIsOutward = value == JourneyDirection.Going;
        }
        public short OffsetMinutes { get => Get<short>("OffsetMinutes"); set => Set("OffsetMinutes", value); }
        public short? ExactJourneyTimeMinutes { get => Get<short?>("ExactJourneyTimeMinutes"); set => Set("ExactJourneyTimeMinutes", value); }

        private ts_DataActivity m_activity;
        public ts_DataActivity Activity => m_activity != null && m_activity.ActivityId == ActivityId ? m_activity
            : m_activity = ts_evt.DataCache.GetLoadedRow<ts_DataActivity_C, ts_DataActivity>(Connection, ActivityId);
        public ts_DataJourneyGroup JourneyGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataJourneyGroup_C, ts_DataJourneyGroup>(JourneyGroupId);

        /// <summary>Minutes the journey takes: the exact time, else the activity's stage travel time.</summary>
        public int JourneyMinutes => ExactJourneyTimeMinutes ?? Activity?.Stage?.TimeOfTravel ?? 0;

        public DateTime Departure
        {
            get
            {
                var a = Activity;
                if (a == null) return DateTime.MinValue;
                return JourneyDirectionIsOutward ? a.Start.AddMinutes(-(OffsetMinutes + JourneyMinutes)) : a.End.AddMinutes(OffsetMinutes);
            }
        }

        public DateTime Arrival => Departure == DateTime.MinValue ? DateTime.MinValue : Departure.AddMinutes(JourneyMinutes);

        /// <summary>Orders by departure, then by journey group name.</summary>
        public class DefaultComparer : IComparer<ts_DataJourneyTimetable>
        {
            public int Compare(ts_DataJourneyTimetable x, ts_DataJourneyTimetable y)
            {
                if (ReferenceEquals(x, y)) return 0;
                if (x == null) return -1;
                if (y == null) return 1;
                var c = x.Departure.CompareTo(y.Departure);
                return c != 0 ? c : string.Compare(x.JourneyGroup?.Name, y.JourneyGroup?.Name, StringComparison.CurrentCulture);
            }
        }

        /// <summary>What the leg is: the journey group and the direction (two legs of one definition are not added twice).</summary>
        public (int JourneyGroupId, bool Outward) JourneyTimetableDefinition => (JourneyGroupId, JourneyDirectionIsOutward);

        /// <summary>A new, unsaved leg with the same group, direction, persons and times (for another activity).</summary>
        public ts_DataJourneyTimetable CopyWithoutSave()
        {
            var copy = ts_evt.DataCache.GetDataNew<ts_DataJourneyTimetable_C, ts_DataJourneyTimetable>();
            copy.JourneyGroupId = JourneyGroupId;
            copy.JourneyDirectionIsOutward = JourneyDirectionIsOutward;
            copy.PersonCount = PersonCount;
            copy.OffsetMinutes = OffsetMinutes;
            copy.ExactJourneyTimeMinutes = ExactJourneyTimeMinutes;
            return copy;
        }
    }
}
