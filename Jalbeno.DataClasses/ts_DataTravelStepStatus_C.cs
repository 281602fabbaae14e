/*
 * Collection of travel step booking statuses, built from a connection alone or for a single status
 * id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataTravelStepStatus_C : ts_DataBase_C<ts_DataTravelStepStatus>
    {
        public ts_DataTravelStepStatus_C(TsDBA connection) : base(connection) { }
        public ts_DataTravelStepStatus_C(TsDBA connection, int travelStepStatusId) : base(connection, travelStepStatusId) { }
    }
}
