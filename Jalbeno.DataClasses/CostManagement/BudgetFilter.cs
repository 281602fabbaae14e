/*
 * A filter on budgets where each criterion left null adds no condition and each one that is set
 * narrows the query further.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.CostManagement
{
    /// <summary>Selects the budgets of budget periods, narrowed by cost units, cost centers and cost types where given.</summary>
    public class BudgetFilter : ts_DataFilter
    {
        public BudgetFilter(IEnumerable<ts_DataBudgetPeriod> budgetPeriods)
        {
            // Copies the periods into a list; a null argument leaves the criterion unset.
            BudgetPeriods = budgetPeriods?.ToList();
        }

        public IList<ts_DataBudgetPeriod> BudgetPeriods { get; set; }
        public IEnumerable<ts_DataCostUnit> CostUnits { get; set; }
        public ts_DataCostCenter CostCenter { get; set; }
        public IEnumerable<ts_DataCostCenter> CostCenters { get; set; }
        public IEnumerable<ts_DataCostTypes> CostTypes { get; set; }

        /// <summary>Narrows to the cost types of a category (replacing CostTypes).</summary>
        public void SetCostTypesByCostTypeCategory(ts_DataCostTypes.CostTypeCategories category)
            => CostTypes = ts_evt.DataCache.GetMasterDataList<ts_DataCostTypes_C, ts_DataCostTypes>().Where(n => n.CostTypeCategory == category).ToList();

        protected internal override void Apply(ts_Query q)
        {
            if (BudgetPeriods != null) q.In("BudgetPeriodId", BudgetPeriods.Select(n => n.BudgetPeriodId));
            // Null entries in the cost unit and cost center lists are skipped instead of being
            // read.
            if (CostUnits != null) q.In("CostUnitId", CostUnits.Where(n => n != null).Select(n => n.CostUnitId));
            // CostCenter and CostCenters each add a condition on CostCenterId, and both apply when
            // both are set.
            if (CostCenter != null) q.Equal("CostCenterId", CostCenter.CostCenterId);
            if (CostCenters != null) q.In("CostCenterId", CostCenters.Where(n => n != null).Select(n => n.CostCenterId));
            if (CostTypes != null) q.In("CostTypeId", CostTypes.Select(n => n.CostTypeId));
        }
    }
}
