/*
 * Loads tour statuses: all of them, or the one with a given key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Tours
{
    public class ts_DataTourStatus_C : ts_DataBase_C<ts_DataTourStatus>
    {
        public ts_DataTourStatus_C(TsDBA connection) : base(connection) { }
        public ts_DataTourStatus_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
