/*
 * Loads budget rows, either all of them or those of one year-close period.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataTimeAccountBudget_C : ts_DataBase_C<ts_DataTimeAccountBudget>
    {
        public ts_DataTimeAccountBudget_C(TsDBA connection) : base(connection) { }
        /// <summary>
        /// Filters on YearCloseId; a null period throws before any query is built.
        /// </summary>
        public ts_DataTimeAccountBudget_C(TsDBA connection, ts_DataYearClosePeriod period) : base(connection, new ByColumn("YearCloseId", period.YearClosePeriodId), null) { }
    }
}
