/*
 * Bundles selection inputs, such as departments, an accounting month, salary levels and a cash
 * date, into one mutable object with no logic or defaults.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Payment
{
    public class CreatePersoCashCommandParameter
    {
        public IList<ts_DataDepartment> Departments { get; set; }
        public YearMonth AccountingMonth { get; set; }
        public ts_DataWageType WageType { get; set; }
        public ts_DataAllocationGroup AllocationGroup { get; set; }
        public ts_DataCostUnit CostUnit { get; set; }
        public ts_DataBudgetItem BudgetItem { get; set; }
        /// <summary>
        /// As a HashSet, it holds each salary level at most once under the element type's equality,
        /// and it stays null until assigned.
        /// </summary>
        public HashSet<ts_DataSalaryLevel> SalaryLevels { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset CashDate reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime CashDate { get; set; }
    }
}
