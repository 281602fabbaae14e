/*
 * Journey group row collection built on the generic base, optionally for one id; journey
 * timetables look up their group by key through the data cache.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo.Timetable
{
    public class ts_DataJourneyGroup_C : ts_DataBase_C<ts_DataJourneyGroup>
    {
        public ts_DataJourneyGroup_C(TsDBA connection) : base(connection) { }
        public ts_DataJourneyGroup_C(TsDBA connection, int journeyGroupId) : base(connection, journeyGroupId) { }
    }
}
