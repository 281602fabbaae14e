/*
 * Collection of ActivityProductionFieldData rows: all rows, one row by primary key, or one
 * activity's rows through a ByColumn filter on ActivityId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityProductionFieldData_C : ts_DataBase_C<ts_DataActivityProductionFieldData>
    {
        public ts_DataActivityProductionFieldData_C(TsDBA connection) : base(connection) { }
        /// <summary>
        /// Loads the row whose key is the given id.
        /// </summary>
        public ts_DataActivityProductionFieldData_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The production field values set for the activity.</summary>
        public ts_DataActivityProductionFieldData_C(TsDBA connection, ts_DataActivity activity) : base(connection, new ByColumn("ActivityId", activity.ActivityId), null) { }
    }
}
