/*
 * Collection of cost units, built from a connection alone or for one cost unit id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataCostUnit_C : ts_DataBase_C<ts_DataCostUnit>
    {
        public ts_DataCostUnit_C(TsDBA connection) : base(connection) { }
        public ts_DataCostUnit_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
