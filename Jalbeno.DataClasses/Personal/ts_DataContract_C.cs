using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContract_C : ts_DataBase_C<ts_DataContract>
    {
        public ts_DataContract_C(TsDBA connection) : base(connection) { }
        public ts_DataContract_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataContract_C(TsDBA connection, ContractFilter filter) : base(connection, filter, null) { }
        public ts_DataContract_C(TsDBA connection, ContractFilter filter, Jalbeno.DataClasses.Security.ts_DataUser userContext) : base(connection, filter, userContext) { }

        private readonly System.Collections.Generic.Dictionary<ContractFilter.PreLoading, object> m_preloaded = new System.Collections.Generic.Dictionary<ContractFilter.PreLoading, object>();

        /// <summary>What was read ahead for the part (the engagements as a ts_DataContractEngagement_C, ...); null when it was not.</summary>
        public object GetPreLoadedData(ContractFilter.PreLoading part)
        {
            if (!m_preloaded.TryGetValue(part, out var data) && part == ContractFilter.PreLoading.ContractEngagements)
                m_preloaded[part] = data = this.LoadContractRole();
            return data;
        }

        /// <summary>Reads the work-area assignments of all the contracts at once (with their work areas into the cache when asked).</summary>
        public void LoadPersoContract(bool withWorkAreas)
        {
            var ids = this.Where(n => !n.IsNew).Select(n => n.ContractId).ToList();
            if (ids.Count == 0) return;
            var departments = new ts_DataContractDepartment_C(Connection, new ContractsDepartmentFilter(ids)).ToLookup(n => n.ContractId);
            foreach (var contract in this) contract.SetContractDepartments(departments[contract.ContractId].ToList());
            if (withWorkAreas)
                Global.ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<Jalbeno.DataClasses.Perso.ts_DataWorkArea_C, Jalbeno.DataClasses.Perso.ts_DataWorkArea>(departments.SelectMany(n => n).Select(n => n.WorkAreaId).Distinct().ToList());
        }

        /// <summary>Reads the engagements (roles) of the contracts at once.</summary>
        public static ts_DataContractEngagement_C LoadContractRole(System.Collections.Generic.IEnumerable<ts_DataContract> contracts) => ContractCollectionExtensions.LoadContractRole(contracts);
        /// <summary>Reads the salary rules of the contracts at once.</summary>
        public static ts_DataContractSalaryRules_C LoadSalaryRules(System.Collections.Generic.IEnumerable<ts_DataContract> contracts) => ContractCollectionExtensions.LoadSalaryRules(contracts);

        /// <summary>Reads the persons of the contracts at once.</summary>
        public ts_DataPerson_C LoadPersonen(Jalbeno.DataClasses.Global.PersonPreload preload = Jalbeno.DataClasses.Global.PersonPreload.None)
            => new ts_DataPerson_C(Connection, new PersonFilter { PersonIds = this.Select(n => n.PersonId).Distinct().ToList() });

        /// <summary>
        /// The work area assignments that meet the filter's period (overlapping it) and departments or work areas, in
        /// the order given.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<ts_DataContractDepartment> FilterPersoContracts(System.Collections.Generic.IEnumerable<ts_DataContractDepartment> contracts, ContractFilter filter)
            => contracts.Where(n => n != null
                && (filter.Start == null && filter.End == null || n.Period.OverlapsWith(filter.Period, Jalbeno.Framework.Tools.PeriodComparisonType.Overlaps))
                && (filter.Departments == null || filter.Departments.Any(d => d.DepartmentId == n.WorkArea?.DepartmentId))
                && (filter.Workareas == null || filter.Workareas.Any(w => w.WorkAreaId == n.WorkAreaId))
                && (!filter.OnlyMainDepartment || n.IsMainWorkArea));

        private sealed class ContractsDepartmentFilter : ts_DataFilter
        {
            private readonly System.Collections.Generic.List<int> m_ids;
            public ContractsDepartmentFilter(System.Collections.Generic.List<int> ids) { m_ids = ids; }
            protected internal override void Apply(ts_Query query) => query.In("ContractId", m_ids);
        }
    }
}
