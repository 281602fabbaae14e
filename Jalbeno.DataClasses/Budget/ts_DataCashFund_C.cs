/*
 * Collection of cash fund records, created from a connection alone or from a connection and one
 * id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataCashFund_C : ts_DataBase_C<ts_DataCashFund>
    {
        public ts_DataCashFund_C(TsDBA connection) : base(connection) { }
        public ts_DataCashFund_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
