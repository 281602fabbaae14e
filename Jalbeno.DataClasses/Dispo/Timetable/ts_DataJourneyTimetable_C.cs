/*
 * Journey timetable collection handed to the generic base in three ways: unfiltered, by one id, or
 * filtered on the ActivityId column for one activity. ts_DataActivity.JourneyTimetables uses the
 * activity form for saved activities only.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo.Timetable
{
    public class ts_DataJourneyTimetable_C : ts_DataBase_C<ts_DataJourneyTimetable>
    {
        public ts_DataJourneyTimetable_C(TsDBA connection) : base(connection) { }
        public ts_DataJourneyTimetable_C(TsDBA connection, int journeyTimetableId) : base(connection, journeyTimetableId) { }
        /// <summary>The timetables of the activity.</summary>
        public ts_DataJourneyTimetable_C(TsDBA connection, ts_DataActivity activity) : base(connection, new ByColumn("ActivityId", activity.ActivityId), null) { }
    }
}
