/*
 * Collection of travel step field values, built from a connection alone, by id, or as all values
 * whose TravelStepId column matches a given step.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataTravelStepFieldData_C : ts_DataBase_C<ts_DataTravelStepFieldData>
    {
        public ts_DataTravelStepFieldData_C(TsDBA connection) : base(connection) { }
        public ts_DataTravelStepFieldData_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataTravelStepFieldData_C(TsDBA connection, ts_DataTravelStep step) : base(connection, new ByColumn("TravelStepId", step.TravelStepId), null) { }
    }
}
