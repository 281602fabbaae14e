/*
 * Data-access type for budget period rows; each constructor passes a connection, and optionally an
 * id, to the generic base.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataBudgetPeriod_C : ts_DataBase_C<ts_DataBudgetPeriod>
    {
        public ts_DataBudgetPeriod_C(TsDBA connection) : base(connection) { }
        public ts_DataBudgetPeriod_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
