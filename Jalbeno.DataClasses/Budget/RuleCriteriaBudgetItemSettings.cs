/*
 * Picks a budget item from a fee's contract type, department, time account and cost center.
 * GetBudgetItemByRule loads the rule list from the global settings on each call, with an empty
 * list as the default. It checks the rules in list order and uses the Matches test of the cost
 * center settings for all four criteria, so both rule sets match in the same way. The id of the
 * chosen rule is then resolved through the data cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>
    /// Rules that choose the budget item of a fee (global setting "RuleCriteria"/"BudgetItem"): the first rule whose
    /// criteria all match wins; an empty criterion matches everything. Null when no rule matches.
    /// </summary>
    [Serializable]
    public class RuleCriteriaBudgetItemSettings
    {
        public List<Rule> Rules { get; set; } = new List<Rule>();

        [Serializable]
        public class Rule
        {
            /// <summary>
            /// There is one id list per criterion; a list that is null or empty accepts any value,
            /// and otherwise the value must be in it.
            /// </summary>
            public List<int> ContractTypeIds { get; set; } = new List<int>();
            public List<int> DepartmentIds { get; set; } = new List<int>();
            public List<int> TimeAccountIds { get; set; } = new List<int>();
            public List<int> CostCenterIds { get; set; } = new List<int>();
            public int BudgetItemId { get; set; }
        }

        public static RuleCriteriaBudgetItemSettings Load()
            => ts_DataSetting_C.GetGlobalSetting("RuleCriteria", "BudgetItem", new RuleCriteriaBudgetItemSettings());

        public static ts_DataBudgetItem GetBudgetItemByRule(ts_DataContractType contractType, ts_DataDepartment department, ts_DataTimeAccount timeAccount,
            ts_DataCostCenter costCenter, DateTime date)
        {
            // A null argument gives a null id, which only an empty list accepts: a null department
            // fails against DepartmentIds [3] but passes against [].
            var rule = Load().Rules.FirstOrDefault(r => RuleCriteriaCostCenterSettings.Matches(r.ContractTypeIds, contractType?.ContractTypeId)
                                                       && RuleCriteriaCostCenterSettings.Matches(r.DepartmentIds, department?.DepartmentId)
                                                       && RuleCriteriaCostCenterSettings.Matches(r.TimeAccountIds, timeAccount?.TimeAccountId)
                                                       && RuleCriteriaCostCenterSettings.Matches(r.CostCenterIds, costCenter?.CostCenterId));
            return rule == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBudgetItem_C, ts_DataBudgetItem>(rule.BudgetItemId);
        }
    }
}
