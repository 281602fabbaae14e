/*
 * Collection of travels, loaded by one id, by a set of ids, by one contract's ContractId, or by an
 * IN filter over the ids of several contracts. LoadTravelSteps then fetches the steps of all
 * loaded travels in one filtered query and hands each travel its own list, so TravelSteps does not
 * query once per travel.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataTravel_C : ts_DataBase_C<ts_DataTravel>
    {
        public ts_DataTravel_C(TsDBA connection, int travelId) : base(connection, travelId) { }
        public ts_DataTravel_C(TsDBA connection, System.Collections.Generic.IEnumerable<int> travelIds) : base(connection, travelIds) { }

        public ts_DataTravel_C(TsDBA connection, Jalbeno.DataClasses.Personal.ts_DataContract contract) : base(connection, new ByColumn("ContractId", contract.ContractId), null) { }

        /// <summary>The travels of all the contracts.</summary>
        public ts_DataTravel_C(TsDBA connection, System.Collections.Generic.IList<Jalbeno.DataClasses.Personal.ts_DataContract> contracts)
            : base(connection, new ContractsFilter(System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(contracts, n => n.ContractId))), null) { }

        /// <summary>Reads the steps of all the travels at once and hands each travel its own.</summary>
        public void LoadTravelSteps()
        {
            var ids = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(this, n => n.TravelId));
            var steps = System.Linq.Enumerable.ToLookup(new ts_DataTravelStep_C(Connection, new TravelStepFilter { TravelIds = ids }), n => n.TravelId);
            // steps[id] yields an empty sequence for a travel without steps, so every travel gets
            // a list, possibly empty, and does not query later.
            foreach (var travel in this) travel.SetTravelSteps(System.Linq.Enumerable.ToList(steps[travel.TravelId]));
        }

        private sealed class ContractsFilter : ts_DataFilter
        {
            private readonly System.Collections.Generic.List<int> m_ids;
            public ContractsFilter(System.Collections.Generic.List<int> ids) { m_ids = ids; }
            /// <summary>
            /// An empty contract list becomes a FALSE condition in ts_Query.In, so no travels are
            /// read.
            /// </summary>
            protected internal override void Apply(ts_Query query) => query.In("ContractId", m_ids);
        }
    }
}
