/*
 * Maps a budget row to typed properties that are read and written by column name through the base
 * class's Get and Set, and derives the spendable amount from budget and reserve. For example, a
 * BudgetValue of 1000 with a ReserveBudgetValue of 250 gives an UnblockedBudgetValue of 750.
 * Navigation properties look up the period, cost center, cost unit, budget item and cost type by
 * key in the global data cache, and their setters write the key back. Required links store 0 when
 * set to null; optional links store null and then skip the lookup.
 */
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.CostManagement
{
    /// <summary>
    /// The budget of a cost center (optionally of a cost unit and a budget item) for a cost type in a budget period
    /// (table Budgets); the reserve is blocked, the rest is free to spend.
    /// </summary>
    [ts_Table("BudgetId", "Budgets", "Budget")]
    public class ts_DataBudget : ts_DataBase
    {
        /// <summary>
        /// The key has no setter here, so code using this class cannot assign it through this
        /// property.
        /// </summary>
        public int BudgetId => Get<int>("BudgetId");
        public int BudgetPeriodId { get => Get<int>("BudgetPeriodId"); set => Set("BudgetPeriodId", value); }
        public int CostCenterId { get => Get<int>("CostCenterId"); set => Set("CostCenterId", value); }
        public int? CostUnitId { get => Get<int?>("CostUnitId"); set => Set("CostUnitId", value); }
        public int? BudgetItemId { get => Get<int?>("BudgetItemId"); set => Set("BudgetItemId", value); }
        public int CostTypeId { get => Get<int>("CostTypeId"); set => Set("CostTypeId", value); }
        public double BudgetValue { get => Get<double>("BudgetValue"); set => Set("BudgetValue", value); }
        /// <summary>
        /// The blocked part of BudgetValue; nothing here keeps it from exceeding BudgetValue, so
        /// UnblockedBudgetValue can come out negative.
        /// </summary>
        public double ReserveBudgetValue { get => Get<double>("ReserveBudgetValue"); set => Set("ReserveBudgetValue", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }
        public bool IsCostUnitBudget { get => Get<bool>("IsCostUnitBudget"); set => Set("IsCostUnitBudget", value); }
        /// <summary>
        /// These are nullable decimals while the budget values are doubles, so combining them needs
        /// an explicit conversion.
        /// </summary>
        public decimal? BudgetHypotheses1 { get => Get<decimal?>("BudgetHypotheses1"); set => Set("BudgetHypotheses1", value); }
        public decimal? BudgetHypotheses2 { get => Get<decimal?>("BudgetHypotheses2"); set => Set("BudgetHypotheses2", value); }
        public decimal? BudgetHypotheses3 { get => Get<decimal?>("BudgetHypotheses3"); set => Set("BudgetHypotheses3", value); }
        public decimal? BudgetHypotheses4 { get => Get<decimal?>("BudgetHypotheses4"); set => Set("BudgetHypotheses4", value); }
        public decimal? BudgetHypotheses5 { get => Get<decimal?>("BudgetHypotheses5"); set => Set("BudgetHypotheses5", value); }

        /// <summary>The budget less its blocked reserve.</summary>
        public double UnblockedBudgetValue => BudgetValue - ReserveBudgetValue;

        public ts_DataBudgetPeriod BudgetPeriod
        {
            // The cache is queried on every read; this object keeps no reference to the period.
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBudgetPeriod_C, ts_DataBudgetPeriod>(BudgetPeriodId);
            // Assigning null stores key 0 rather than clearing the column, because the key is a
            // non-nullable int.
            set => BudgetPeriodId = value?.BudgetPeriodId ?? 0;
        }

        public ts_DataCostCenter CostCenter
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostCenter_C, ts_DataCostCenter>(CostCenterId);
            set => CostCenterId = value?.CostCenterId ?? 0;
        }

        public ts_DataCostUnit CostUnit
        {
            // With no cost-unit key stored, the cache is not asked at all and null is returned.
            get => CostUnitId is int id ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(id) : null;
            // Unlike the required links, null here clears the key itself.
            set => CostUnitId = value?.CostUnitId;
        }

        public ts_DataBudgetItem BudgetItem
        {
            get => BudgetItemId is int id ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBudgetItem_C, ts_DataBudgetItem>(id) : null;
            set => BudgetItemId = value?.BudgetItemId;
        }

        public ts_DataCostTypes CostType
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostTypes_C, ts_DataCostTypes>(CostTypeId);
            set => CostTypeId = value?.CostTypeId ?? 0;
        }
    }
}
