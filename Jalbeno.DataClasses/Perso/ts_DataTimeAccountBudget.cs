/*
 * Holds a time account's budget for one year-close period as a row of TimeAccountBudgets; the
 * account and the period are kept only as keys and looked up in the shared data cache on each
 * read.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The budget of a time account in a year-close period of a department (table TimeAccountBudgets): the value its sum may reach.</summary>
    [ts_Table("TimeAccountBudgetId", "TimeAccountBudgets", "TimeAccountBudget")]
    public class ts_DataTimeAccountBudget : ts_DataBase
    {
        public int TimeAccountBudgetId => Get<int>("TimeAccountBudgetId");
        public int YearCloseId { get => Get<int>("YearCloseId"); set => Set("YearCloseId", value); }
        public int TimeAccountId { get => Get<int>("TimeAccountId"); set => Set("TimeAccountId", value); }
        public double BudgetValue { get => Get<double>("BudgetValue"); set => Set("BudgetValue", value); }
        /// <summary>
        /// Stored as a byte and cast to the BudgetBase enum both ways, so the column holds the
        /// enum's number.
        /// </summary>
        public BudgetBase BudgetBase { get => (BudgetBase)Get<byte>("BudgetBase"); set => Set("BudgetBase", (byte)value); }
        public string Notes { get => Get<string>("Notes"); set => Set("Notes", value); }

        /// <summary>
        /// Not kept on the row: changing TimeAccountId changes what the next read returns.
        /// </summary>
        public ts_DataTimeAccount TimeAccount => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(TimeAccountId);
        public ts_DataYearClosePeriod YearClose => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataYearClosePeriod_C, ts_DataYearClosePeriod>(YearCloseId);
    }
}
