/*
 * Budget collection that loads over a connection, optionally narrowed to one key or to what a
 * BudgetFilter selects.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.CostManagement
{
    public class ts_DataBudget_C : ts_DataBase_C<ts_DataBudget>
    {
        public ts_DataBudget_C(TsDBA connection) : base(connection) { }
        public ts_DataBudget_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataBudget_C(TsDBA connection, BudgetFilter filter) : base(connection, filter, null) { }
    }
}
