/*
 * Data-access type for budget item rows, used as the cache type argument; each constructor passes
 * a connection, and optionally an id, to the generic base.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataBudgetItem_C : ts_DataBase_C<ts_DataBudgetItem>
    {
        public ts_DataBudgetItem_C(TsDBA connection) : base(connection) { }
        public ts_DataBudgetItem_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
