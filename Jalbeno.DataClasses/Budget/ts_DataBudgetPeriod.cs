/*
 * Wraps a row of table BudgetPeriods: each property reads or writes a named column through Get and
 * Set, and the start and end columns are also exposed as one period.
 */
using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>A budget period, e.g. a fiscal year (table BudgetPeriods).</summary>
    [ts_Table("BudgetPeriodId", "BudgetPeriods", "BudgetPeriod")]
    public class ts_DataBudgetPeriod : ts_DataBase
    {
        public int BudgetPeriodId => Get<int>("BudgetPeriodId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Prefix { get => Get<string>("Prefix"); set => Set("Prefix", value); }
        /// <summary>
        /// The setters keep only the date part, so a value at 17:30 is stored as midnight of that
        /// day.
        /// </summary>
        public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value.Date); }
        public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value.Date); }
        public bool IsClosed { get => Get<bool>("IsClosed"); set => Set("IsClosed", value); }

        public Zeitraum Period => GetPeriod("StartDate", "EndDate");

        public override string ToString() => Name;
    }
}
