/*
 * Carries the wage type, budget item, cost center and default cost unit for a cash command; each
 * may be null and callers set them freely.
 */
#nullable enable
namespace Jalbeno.Core
{
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Budget;

    public class CashCommandInformation
    {
        public ts_DataWageType? WageType { get; set; }
        
        public ts_DataBudgetItem? BudgetItem { get; set; }

        public ts_DataCostCenter? CostCenter { get; set; }

        public ts_DataCostUnit? DefaultCostUnit { get; set; }
    }
}
