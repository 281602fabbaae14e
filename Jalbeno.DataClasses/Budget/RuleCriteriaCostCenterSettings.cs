using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>
    /// Rules that choose the cost center of a fee (global setting "RuleCriteria"/"CostCenter"): the first rule whose
    /// criteria all match wins; an empty criterion matches everything. Without a matching rule the contract's own cost
    /// center applies (or its department's).
    /// </summary>
    [Serializable]
    public class RuleCriteriaCostCenterSettings
    {
        public List<Rule> Rules { get; set; } = new List<Rule>();

        [Serializable]
        public class Rule
        {
            public List<int> ContractTypeIds { get; set; } = new List<int>();
            public List<int> DepartmentIds { get; set; } = new List<int>();
            public List<int> ProductionIds { get; set; } = new List<int>();
            public int CostCenterId { get; set; }
        }

        public static RuleCriteriaCostCenterSettings Load()
            => ts_DataSetting_C.GetGlobalSetting("RuleCriteria", "CostCenter", new RuleCriteriaCostCenterSettings());

        public static ts_DataCostCenter GetCostCenterByRule(ts_DataContract contract, ts_DataRole role, DateTime date)
        {
            var departmentId = contract.GetContractDepartment(date)?.WorkArea?.DepartmentId;
            var rule = Load().Rules.FirstOrDefault(r => Matches(r.ContractTypeIds, contract.ContractTypeId) && Matches(r.DepartmentIds, departmentId)
                                                       && Matches(r.ProductionIds, role?.ProductionId));
            return rule != null
                ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostCenter_C, ts_DataCostCenter>(rule.CostCenterId)
                : contract.GetEffectiveCostCenter(Date.FromDateTime(date));
        }

        internal static bool Matches(List<int> ids, int? id) => ids == null || ids.Count == 0 || id.HasValue && ids.Contains(id.Value);
    }
}
