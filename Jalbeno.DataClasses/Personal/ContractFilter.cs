/*
 * Builds the query conditions that select contracts. Apply adds the person, key, date-overlap and
 * canceled tests, then calls ApplyMore. ApplyMore adds one condition for each property that is
 * set, mostly IN lists and EXISTS subqueries on persons, salutations, owner groups, contract
 * departments, work areas, contract types and engagements. A null property adds nothing. Start and
 * End test both the contract's own dates and the dates of its work area assignments. Period and
 * Department are other views of Start/End and Departments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>Selects contracts by person, key or a period they overlap.</summary>
    public class ContractFilter : ts_DataFilter
    {
        public ContractFilter() { }
        /// <summary>
        /// Selects exactly one contract by putting its key into a one-element ContractIds list.
        /// </summary>
        public ContractFilter(int contractId) { ContractIds = new[] { contractId }; }

        public int? PersonId { get; set; }
        public IEnumerable<int> ContractIds { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        /// <summary>
        /// Defaults to true, so canceled contracts are included unless this is set to false.
        /// </summary>
        public bool ShowCanceled { get; set; } = true;
        /// <summary>The span the contracts overlap (Start to End; an open side is unbounded).</summary>
        public Jalbeno.Framework.Tools.Zeitraum Period
        {
            get => new Jalbeno.Framework.Tools.Zeitraum(Start, End);
            set
            {
                // The setter maps an open period back to null: DateTime.MinValue as start and
                // DateTime.MaxValue as end become null. Apply then adds no date condition for that
                // side.
                Start = value.Start == DateTime.MinValue ? null : value.Start;
                End = value.End == DateTime.MaxValue ? null : value.End;
            }
        }

        protected internal override void Apply(ts_Query q)
        {
            if (PersonId != null) q.Equal("PersonId", PersonId);
            if (ContractIds != null) q.In("ContractId", ContractIds);
            // Overlap test: the contract must start no later than End and end no earlier than
            // Start, and a missing contract date counts as open. Example: a contract from the 10th
            // to the 20th matches a period from the 15th to the 31st. Comparing .Date drops the
            // time, so an End at midday still includes contracts that start that day.
            if (End != null) q.Where($"{q.C("StartDate")} IS NULL OR {q.C("StartDate")} <= {q.P(End.Value.Date)}");
            if (Start != null) q.Where($"{q.C("EndDate")} IS NULL OR {q.C("EndDate")} >= {q.P(Start.Value.Date)}");
            if (!ShowCanceled) q.Where($"NOT {q.C("IsCanceled")}");
            // The further properties are handled in ApplyMore only after the basic conditions have
            // been added.
            ApplyMore(q);
        }

        /// <summary>What the contract loader reads ahead for the contracts it reads.</summary>
        [Flags]
        public enum PreLoading
        {
            None = 0,
            ContractEngagements = 1 << 0,
            SalaryRules = 1 << 1,
            CostCenter = 1 << 2,
            Medium = 1 << 3,
            DepartmentAssocs = 1 << 4,
            ConnectionAndAddress = 1 << 5,
            /// <summary>
            /// LoadAll combines only the first six flags. WithCostAccountingGroupsAndAssets and all
            /// later flags must be added to it separately.
            /// </summary>
            LoadAll = ContractEngagements | SalaryRules | CostCenter | Medium | DepartmentAssocs | ConnectionAndAddress,
            WithCostAccountingGroupsAndAssets = 1 << 6,
            Activity = 1 << 7,
            Contract = 1 << 8,
            WorkArea = 1 << 9,
            ContractPartTimePeriods = 1 << 10,
            TaskCast = 1 << 11,
            Department = 1 << 12,
        }

        /// <summary>
        /// Read by the contract loader. Neither Apply nor ApplyMore adds a query condition for it.
        /// </summary>
        public PreLoading PreLoadingData { get; set; }
        /// <summary>As ShowCanceled.</summary>
        public bool WithCanceled { get => ShowCanceled; set => ShowCanceled = value; }
        /// <summary>Contracts of owner groups of the module.</summary>
        public ts_Module? Modul { get; set; }
        /// <summary>Contracts whose person is active / inactive (by the person's inactive flag).</summary>
        public FilterActiveInactivePersons ActiveInactiveFilter { get; set; }
        /// <summary>Contract keys separated by ',' ("1,2,3") that are left out.</summary>
        public string ExcludeContractIds { get; set; }
        /// <summary>Contracts assigned (in Period, when given) to one of the work areas.</summary>
        public IEnumerable<Jalbeno.DataClasses.Perso.ts_DataWorkArea> Workareas { get; set; }
        public IEnumerable<ts_DataPerson> Persons { get; set; }
        public IEnumerable<ts_DataOwnerGroup> OwnerGroups { get; set; }
        /// <summary>Categories of the contract types (All: any).</summary>
        public IEnumerable<ts_DataContractType.ts_ContractTypesCategory> ContractTypeTypes { get; set; }
        public IEnumerable<ts_DataContractType> ContractTypes { get; set; }
        /// <summary>Contracts with an engagement for one of the roles.</summary>
        public IEnumerable<Jalbeno.DataClasses.Dispo.ts_DataRole> Roles { get; set; }
        public IEnumerable<ts_DataContractApprovalStatus> ContractStatus { get; set; }

        public bool? IsBudgetRelevant { get; set; }
        public IEnumerable<Jalbeno.DataClasses.Dispo.ts_DataCostUnit> CostUnits { get; set; }
        /// <summary>Contracts of one of the cost centers or of none.</summary>
        public IEnumerable<Jalbeno.DataClasses.Budget.ts_DataCostCenter> CostCenterOrCostCenterNull { get; set; }

        /// <summary>Only contracts of companies, or only of persons (All: both).</summary>
        public PersonFilter.CompanyPerson CompanyOrPerson { get; set; }

        private void ApplyMore(ts_Query q)
        {
            // With Company, only contracts whose person has a salutation of the company salutation
            // type are kept. With Person, the same subquery is negated. A person with no matching
            // salutation row therefore counts as a person, not a company.
            if (CompanyOrPerson != PersonFilter.CompanyPerson.All)
            {
                string P(string c) => q.C(c, "Persons", "Person");
                var company = $"EXISTS (SELECT 1 FROM {q.T("Salutations", "Salutation")} s WHERE s.{q.C("SalutationId", "Salutations", "Salutation")} = p.{P("SalutationId")} AND s.{q.C("SalutationType", "Salutations", "Salutation")} = {q.P(SalutationType.Company)})";
                q.Where($"{q.C("PersonId")} IN (SELECT p.{P("PersonId")} FROM {q.T("Persons", "Person")} p WHERE {(CompanyOrPerson == PersonFilter.CompanyPerson.Company ? company : "NOT " + company)})");
            }
            if (IsBudgetRelevant != null) q.Equal("IsBudgetRelevant", IsBudgetRelevant);
            if (CostUnits != null) q.In("CostUnitId", CostUnits.Select(n => n.CostUnitId));
            // Null entries in the list are dropped. An empty list, or one holding only nulls,
            // keeps only contracts without a cost center. Otherwise contracts without a cost
            // center or with one of the listed centers are kept.
            if (CostCenterOrCostCenterNull != null)
            {
                var centers = CostCenterOrCostCenterNull.Where(n => n != null).Select(n => q.P(n.CostCenterId)).ToList();
                q.Where(centers.Count == 0 ? $"{q.C("CostCenterId")} IS NULL" : $"{q.C("CostCenterId")} IS NULL OR {q.C("CostCenterId")} IN ({string.Join(", ", centers)})");
            }
            // Gives the outer contract table's quoted name together with the column. The EXISTS
            // subqueries need it to correlate with the contract row, because their own aliases
            // (cd, e) have columns with the same names.
            string Outer(string column) => Jalbeno.DataClasses.Connection.TsDBA.Quote(q.Table) + "." + q.C(column);
            if (Departments != null) ApplyDepartments(q, Outer);
            if (Modul != null)
                q.Where($"{q.C("OwnerGroupId")} IN (SELECT {q.C("OwnerGroupId", "OwnerGroups", "OwnerGroup")} FROM {q.T("OwnerGroups", "OwnerGroup")} WHERE {q.C("Modul", "OwnerGroups", "OwnerGroup")} = {q.P((short)Modul.Value)})");
            // Both adds nothing. InactiveOnly keeps contracts whose person is flagged IsInactive.
            // Any other value keeps contracts whose person is not flagged.
            if (ActiveInactiveFilter != FilterActiveInactivePersons.Both)
                q.Where($"{q.C("PersonId")} IN (SELECT {q.C("PersonId", "Persons", "Person")} FROM {q.T("Persons", "Person")} WHERE {(ActiveInactiveFilter == FilterActiveInactivePersons.InactiveOnly ? "" : "NOT ")}{q.C("IsInactive", "Persons", "Person")})");
            // Entries are split on ',', trimmed, and empty ones dropped. For example, "1, 2,,3"
            // excludes 1, 2 and 3. A non-numeric entry makes int.Parse throw a FormatException. A
            // blank string adds no condition.
            if (!string.IsNullOrWhiteSpace(ExcludeContractIds))
            {
                var excluded = ExcludeContractIds.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(int.Parse).ToList();
                if (excluded.Count > 0) q.Where($"{q.C("ContractId")} NOT IN ({string.Join(", ", excluded.Select(n => q.P(n)))})");
            }
            if (Workareas != null)
            {
                // An empty list becomes IN (NULL), which matches no row. So an empty Workareas
                // selects no contracts, while null adds no condition. The same holds for
                // Departments, ContractTypeTypes and Roles.
                var areas = Workareas.Select(n => q.P(n.WorkAreaId)).DefaultIfEmpty("NULL");
                string cd(string column) => "cd." + q.C(column, "ContractDepartments", "ContractDepartment");
                var sql = $"EXISTS (SELECT 1 FROM {q.T("ContractDepartments", "ContractDepartment")} cd WHERE {cd("ContractId")} = {Outer("ContractId")} AND {cd("WorkAreaId")} IN ({string.Join(", ", areas)})";
                // The assignment itself must overlap Start to End, using the same open-ended test
                // as the contract's own dates.
                if (End != null) sql += $" AND ({cd("StartDate")} IS NULL OR {cd("StartDate")} <= {q.P(End.Value.Date)})";
                if (Start != null) sql += $" AND ({cd("EndDate")} IS NULL OR {cd("EndDate")} >= {q.P(Start.Value.Date)})";
                q.Where(sql + ")");
            }
            if (Persons != null) q.In("PersonId", Persons.Select(n => n.PersonId));
            if (OwnerGroups != null) q.In("OwnerGroupId", OwnerGroups.Select(n => n.OwnerGroupId));
            if (ContractTypes != null) q.In("ContractTypeId", ContractTypes.Select(n => n.ContractTypeId));
            if (ContractStatus != null) q.In("ContractApprovalStatusId", ContractStatus.Select(n => n.ContractApprovalStatusId));
            // If All is in the list, or the list is null, no condition is added.
            if (ContractTypeTypes != null && !ContractTypeTypes.Contains(ts_DataContractType.ts_ContractTypesCategory.All))
            {
                var categories = ContractTypeTypes.Select(n => q.P((short)n)).DefaultIfEmpty("NULL");
                // A contract type whose category is null is compared as 0.
                q.Where($"{q.C("ContractTypeId")} IN (SELECT t.{q.C("ContractTypeId", "ContractTypes", "ContractType")} FROM {q.T("ContractTypes", "ContractType")} t WHERE COALESCE(t.{q.C("ContractTypesCategory", "ContractTypes", "ContractType")}, 0) IN ({string.Join(", ", categories)}))");
            }
            if (Roles != null)
            {
                var roles = Roles.Select(n => q.P(n.RoleId)).DefaultIfEmpty("NULL");
                // Keeps contracts that have at least one engagement for any of the listed roles.
                q.Where($"EXISTS (SELECT 1 FROM {q.T("ContractEngagements", "ContractEngagement")} e WHERE e.{q.C("ContractId", "ContractEngagements", "ContractEngagement")} = {Outer("ContractId")} AND e.{q.C("RoleId", "ContractEngagements", "ContractEngagement")} IN ({string.Join(", ", roles)}))");
            }
        }

        /// <summary>Contracts assigned (in Period, when given) to a work area of one of the departments.</summary>
        public IEnumerable<Jalbeno.DataClasses.Perso.ts_DataDepartment> Departments { get; set; }
        /// <summary>With Departments: only the contract's main work area counts.</summary>
        public bool OnlyMainDepartment { get; set; }

        /// <summary>
        /// Departments are matched indirectly: the contract's work area assignment is joined to its
        /// work area, and the work area's department is tested. Apply reaches this only when
        /// Departments is not null, so OnlyMainDepartment has no effect without it.
        /// </summary>
        private void ApplyDepartments(ts_Query q, Func<string, string> outer)
        {
            var ids = Departments.Select(n => q.P(n.DepartmentId)).DefaultIfEmpty("NULL");
            string cd(string column) => "cd." + q.C(column, "ContractDepartments", "ContractDepartment");
            var sql = $"EXISTS (SELECT 1 FROM {q.T("ContractDepartments", "ContractDepartment")} cd JOIN {q.T("WorkAreas", "WorkArea")} w ON w.{q.C("WorkAreaId", "WorkAreas", "WorkArea")} = {cd("WorkAreaId")} WHERE {cd("ContractId")} = {outer("ContractId")} AND w.{q.C("DepartmentId", "WorkAreas", "WorkArea")} IN ({string.Join(", ", ids)})";
            if (OnlyMainDepartment) sql += $" AND {cd("IsMainWorkArea")}";
            if (End != null) sql += $" AND ({cd("StartDate")} IS NULL OR {cd("StartDate")} <= {q.P(End.Value.Date)})";
            if (Start != null) sql += $" AND ({cd("EndDate")} IS NULL OR {cd("EndDate")} >= {q.P(Start.Value.Date)})";
            q.Where(sql + ")");
        }

        /// <summary>One department as <see cref="Departments"/>.</summary>
        public Jalbeno.DataClasses.Perso.ts_DataDepartment Department
        {
            // The getter returns only the first department when several are set. The setter
            // replaces the whole list, and null removes the department condition.
            get => Departments?.FirstOrDefault();
            set => Departments = value == null ? null : new[] { value };
        }
    }
}
