/*
 * Collection class for scheduling layouts, built on a connection alone or on a connection and a
 * layout key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo.Layout
{
    public class ts_DataDispoLayout_C : ts_DataBase_C<ts_DataDispoLayout>
    {
        public ts_DataDispoLayout_C(TsDBA connection) : base(connection) { }
        public ts_DataDispoLayout_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
