/*
 * Collection of the default journey groups for productions, built from a connection only, with no
 * id constructor.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo.Timetable
{
    public class ts_DataJourneyTimetableProductionDefault_C : ts_DataBase_C<ts_DataJourneyTimetableProductionDefault>
    {
        public ts_DataJourneyTimetableProductionDefault_C(TsDBA connection) : base(connection) { }
    }
}
