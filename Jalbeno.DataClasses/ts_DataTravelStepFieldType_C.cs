/*
 * Collection of travel step field types, built from a connection alone or for one type id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataTravelStepFieldType_C : ts_DataBase_C<ts_DataTravelStepFieldType>
    {
        public ts_DataTravelStepFieldType_C(TsDBA connection) : base(connection) { }
        public ts_DataTravelStepFieldType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
