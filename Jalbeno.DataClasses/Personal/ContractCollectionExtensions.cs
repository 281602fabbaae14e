using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>Reads related data of many contracts at once (one query each) and keeps it with the contracts.</summary>
    public static class ContractCollectionExtensions
    {
        /// <summary>Reads the engagements of all the contracts and hands each contract its own.</summary>
        public static ts_DataContractEngagement_C LoadContractRole(this IEnumerable<ts_DataContract> contracts)
        {
            var list = contracts.Where(n => !n.IsNew).ToList();
            var engagements = new ts_DataContractEngagement_C(ts_evt.aktConnection, new PersContractRolleFilter { ContractIds = list.Select(n => n.ContractId).ToList() });
            var byContract = engagements.ToLookup(n => n.ContractId);
            foreach (var contract in list) contract.SetContractEngagements(byContract[contract.ContractId].ToList());
            return engagements;
        }

        /// <summary>Reads the salary rules of all the contracts and hands them to their contracts and engagements.</summary>
        public static ts_DataContractSalaryRules_C LoadSalaryRules(this IEnumerable<ts_DataContract> contracts)
        {
            var list = contracts.Where(n => !n.IsNew).ToList();
            var rules = new ts_DataContractSalaryRules_C(ts_evt.aktConnection, list.Select(n => n.ContractId).ToList());
            var byContract = rules.ToLookup(n => n.ContractId);
            foreach (var contract in list)
            {
                var own = byContract[contract.ContractId].ToList();
                contract.SetContractSalaryRules(own.Where(n => n.ContractEngagementId == null).ToList());
                foreach (var engagement in contract.ContractEngagements)
                    engagement.SetContractSalaryRules(own.Where(n => n.ContractEngagementId == engagement.ContractEngagementId).ToList());
            }
            return rules;
        }
    }
}
