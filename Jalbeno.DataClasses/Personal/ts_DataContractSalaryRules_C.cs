/*
 * Collection of contract salary rules, read unfiltered, as the single rule with an id, or filtered
 * on one contract, a list of contracts or one engagement by their ids.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractSalaryRules_C : ts_DataBase_C<ts_DataContractSalaryRules>
    {
        public ts_DataContractSalaryRules_C(TsDBA connection) : base(connection) { }
        public ts_DataContractSalaryRules_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>
        /// The contract must not be null, and only its ContractId is used.
        /// </summary>
        public ts_DataContractSalaryRules_C(TsDBA connection, ts_DataContract contract) : base(connection, new ByColumn("ContractId", contract.ContractId), null) { }
        /// <summary>The rules of all the contracts.</summary>
        public ts_DataContractSalaryRules_C(TsDBA connection, IList<int> contractIds) : base(connection, new ContractsFilter(contractIds), null) { }
        public ts_DataContractSalaryRules_C(TsDBA connection, ts_DataContractEngagement engagement) : base(connection, new ByColumn("ContractEngagementId", engagement.ContractEngagementId), null) { }

        /// <summary>
        /// Limits the query to rows whose ContractId is in the given list; the list is kept as
        /// passed, not copied.
        /// </summary>
        private sealed class ContractsFilter : ts_DataFilter
        {
            private readonly IList<int> m_ids;
            public ContractsFilter(IList<int> ids) { m_ids = ids; }
            protected internal override void Apply(ts_Query query) => query.In("ContractId", m_ids);
        }
    }
}
