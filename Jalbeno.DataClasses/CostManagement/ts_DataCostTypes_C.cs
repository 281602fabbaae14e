/*
 * Cost-type collection that loads over a connection, optionally narrowed to a single key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.CostManagement
{
    public class ts_DataCostTypes_C : ts_DataBase_C<ts_DataCostTypes>
    {
        public ts_DataCostTypes_C(TsDBA connection) : base(connection) { }
        public ts_DataCostTypes_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
