/*
 * Builds SQL conditions for a person query from whichever criteria are set; unset criteria add
 * none. Key and category lists become IN lists. Casts, salutations and contracts are tested by
 * EXISTS subqueries tied to the outer person row through Outer. IsSexSalutationType is a separate
 * check on an already loaded person, not part of the query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// Selects persons: by keys, active flag, company or person, contact categories, and by contracts (types, groups)
    /// overlapping a period; WithNoContract also keeps persons without any contract.
    /// </summary>
    public class PersonFilter : ts_DataFilter
    {
        /// <summary>
        /// Several names share one value, so Person, PersonOnly, OnlyPersons and PeopleOnly select
        /// the same persons.
        /// </summary>
        public enum CompanyPerson
        {
            All = 0,
            Person = 1,
            PersonOnly = Person,
            OnlyPersons = Person,
            PeopleOnly = Person,
            Company = 2,
        }

        /// <summary>The gender a list is narrowed to; all the "no choice" names keep everybody.</summary>
        public enum Sex
        {
            /// <summary>
            /// All the no-choice names equal 0, so IsSexSalutationType returns true for each of
            /// them.
            /// </summary>
            Both = 0,
            both = Both,
            Default = Both,
            No = Both,
            NoMatter = Both,
            NotSelect = Both,
            Male = 1,
            Female = 2,
        }

        public PersonFilter() { }

        /// <summary>A filter of the persons whose keys the comma-separated list names.</summary>
        public PersonFilter(string personIds)
        {
            // Splits on ',' and ';', trims each part and silently drops parts that are not
            // integers: "3; x,7" gives 3 and 7. A null or empty string gives an empty list, not
            // null, so the key condition is still added.
            PersonIds = (personIds ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(n => int.TryParse(n.Trim(), out var id) ? id : (int?)null).Where(n => n.HasValue).Select(n => n.Value).ToList();
        }

        public IEnumerable<int> PersonIds { get; set; }
        public FilterActiveInactivePersons ActiveInactiveFilter { get; set; }
        public CompanyPerson CompanyOrPerson { get; set; }
        /// <summary>
        /// Used only by CastInPeriod and by the contract conditions; on its own it narrows nothing.
        /// DateTime.MinValue and MaxValue bounds count as open.
        /// </summary>
        public Zeitraum? Period { get; set; }
        public PeriodComparisonType PeriodPeriodComparisonType { get; set; }
        public IEnumerable<ts_DataContractType> ContractTypes { get; set; }
        public IEnumerable<ts_DataOwnerGroup> ContractGroups { get; set; }
        public IEnumerable<ts_DataContactCategory> ContactCategories { get; set; }
        /// <summary>With contract criteria: keep persons without any contract as well.</summary>
        public bool WithNoContract { get; set; }
        /// <summary>Persons cast (not canceled) in an activity within Period.</summary>
        public bool CastInPeriod { get; set; }
        /// <summary>Cover casts count for CastInPeriod and CastInModule too.</summary>
        public bool IncludeCoverCasted { get; set; }
        /// <summary>Persons cast (not canceled) in an activity of a production whose owner group has one of these modules.</summary>
        public ts_Module CastInModule { get; set; }
        /// <summary>Persons with a supplementary datum of one of these types.</summary>
        public IEnumerable<ts_DataPersonAdditionalDataType> Traits { get; set; }

        /// <summary>Whether the person's salutation is of the gender (always true for Both).</summary>
        public static bool IsSexSalutationType(Sex sex, ts_DataPerson person)
        {
            if (sex == Sex.Both) return true;
            var salutation = person?.DataAnrede;
            if (salutation == null) return false;
            // IsMale wins when set. Otherwise Mann means male and Frau female. Any other type
            // leaves null, which equals neither true nor false, so that person matches neither
            // Male nor Female.
            var male = salutation.IsMale ?? (salutation.SalutationType == SalutationType.Mann ? true : salutation.SalutationType == SalutationType.Frau ? false : (bool?)null);
            return male == (sex == Sex.Male);
        }

        protected internal override void Apply(ts_Query q)
        {
            // Qualifies a column with the outer table's quoted name, so inside a subquery it
            // refers to the person row being filtered and not to a same-named column of the
            // subquery's tables.
            string Outer(string column) => Connection.TsDBA.Quote(q.Table) + "." + q.C(column);
            if (PersonIds != null) q.In("PersonId", PersonIds);
            // With an empty Traits list the IN list becomes (NULL), which matches no row, so no
            // person is kept.
            if (Traits != null)
                q.Where($"{q.C("PersonId")} IN (SELECT a.{q.C("PersonId", "PersonAdditionalData", "PersonAdditionalDatas")} FROM {q.T("PersonAdditionalData", "PersonAdditionalDatas")} a WHERE a.{q.C("PersonAdditionalDataTypeId", "PersonAdditionalData", "PersonAdditionalDatas")} IN ({string.Join(", ", Traits.Select(n => q.P(n.PersonAdditionalDataTypeId)).DefaultIfEmpty("NULL"))}))");
            if (CastInPeriod || CastInModule != ts_Module.None)
            {
                string Cast(string c) => "c." + q.C(c, "Casts", "Cast");
                string Act(string c) => "a." + q.C(c, "Activities", "Activity");
                // Only this person's casts that are not canceled; cover casts are left out below
                // unless IncludeCoverCasted.
                var conditions = new List<string> { $"{Cast("PersonId")} = {Outer("PersonId")}", $"NOT {Cast("IsCanceled")}" };
                if (!IncludeCoverCasted) conditions.Add($"NOT {Cast("IsCover")}");
                // Activity dates are compared as dates. CastInPeriod without a Period adds no date
                // limit, so any cast counts.
                if (CastInPeriod && Period is Zeitraum cp)
                {
                    if (cp.Start != DateTime.MinValue) conditions.Add($"{Act("Date")} >= {q.P(cp.Start.Date)}");
                    if (cp.End != DateTime.MaxValue) conditions.Add($"{Act("Date")} <= {q.P(cp.End.Date)}");
                }
                // A production qualifies when its owner group's Modul shares at least one bit with
                // CastInModule: Modul 0b0110 and CastInModule 0b0100 give 4, not 0.
                if (CastInModule != ts_Module.None)
                    conditions.Add($"EXISTS (SELECT 1 FROM {q.T("Productions", "Production")} p JOIN {q.T("OwnerGroups", "OwnerGroup")} g ON g.{q.C("OwnerGroupId", "OwnerGroups", "OwnerGroup")} = p.{q.C("OwnerGroupId", "Productions", "Production")} "
                                   + $"WHERE p.{q.C("ProductionId", "Productions", "Production")} = {Act("ProductionId")} AND (g.{q.C("Modul", "OwnerGroups", "OwnerGroup")} & {q.P((short)CastInModule)}) <> 0)");
                q.Where($"EXISTS (SELECT 1 FROM {q.T("Casts", "Cast")} c JOIN {q.T("Activities", "Activity")} a ON {Act("ActivityId")} = {Cast("ActivityId")} WHERE {string.Join(" AND ", conditions)})");
            }
            if (ActiveInactiveFilter == FilterActiveInactivePersons.ActiveOnly) q.Where($"NOT {q.C("IsInactive")}");
            if (ActiveInactiveFilter == FilterActiveInactivePersons.InactiveOnly) q.Where(q.C("IsInactive"));
            // Company means a salutation of type Company. Person negates that, so a person whose
            // SalutationId names no salutation row also counts as a person.
            if (CompanyOrPerson != CompanyPerson.All)
            {
                var company = $"EXISTS (SELECT 1 FROM {q.T("Salutations", "Salutation")} s WHERE s.{q.C("SalutationId", "Salutations", "Salutation")} = {Outer("SalutationId")} AND s.{q.C("SalutationType", "Salutations", "Salutation")} = {q.P(SalutationType.Company)})";
                q.Where(CompanyOrPerson == CompanyPerson.Company ? company : "NOT " + company);
            }
            // An empty category list becomes IN (NULL) and keeps no person.
            if (ContactCategories != null)
                q.Where($"{q.C("PersonId")} IN (SELECT pc.{q.C("PersonId", "PersonInCategories", "PersonInCategory")} FROM {q.T("PersonInCategories", "PersonInCategory")} pc WHERE pc.{q.C("PersonCategoryId", "PersonInCategories", "PersonInCategory")} IN ({string.Join(", ", ContactCategories.Select(n => q.P(n.ID)).DefaultIfEmpty("NULL"))}))");
            // All contract criteria must hold for one and the same contract. An empty type or
            // group list becomes IN (NULL) and matches no contract.
            if (ContractTypes != null || ContractGroups != null)
            {
                string Col(string c) => "c." + q.C(c, "Contracts", "Contract");
                var conditions = new List<string> { $"{Col("PersonId")} = {Outer("PersonId")}" };
                if (ContractTypes != null) conditions.Add($"{Col("ContractTypeId")} IN ({string.Join(", ", ContractTypes.Select(n => q.P(n.ContractTypeId)).DefaultIfEmpty("NULL"))})");
                if (ContractGroups != null) conditions.Add($"{Col("OwnerGroupId")} IN ({string.Join(", ", ContractGroups.Select(n => q.P(n.ID)).DefaultIfEmpty("NULL"))})");
                // The overlap test compares dates only. Contracts without a start or end date are
                // open on that side, and open period bounds add no condition.
                if (Period is Zeitraum p)
                {
                    if (p.End != DateTime.MaxValue) conditions.Add($"({Col("StartDate")} IS NULL OR {Col("StartDate")} <= {q.P(p.End.Date)})");
                    if (p.Start != DateTime.MinValue) conditions.Add($"({Col("EndDate")} IS NULL OR {Col("EndDate")} >= {q.P(p.Start.Date)})");
                }
                var exists = $"EXISTS (SELECT 1 FROM {q.T("Contracts", "Contract")} c WHERE {string.Join(" AND ", conditions)})";
                // WithNoContract adds persons who have no contract at all. A person whose
                // contracts all fail the criteria is still left out.
                q.Where(WithNoContract ? $"{exists} OR NOT EXISTS (SELECT 1 FROM {q.T("Contracts", "Contract")} c WHERE {Col("PersonId")} = {Outer("PersonId")})" : exists);
            }
        }

        /// <summary>What related data of the persons to read ahead (a hint; the rows themselves are always read).</summary>
        public Jalbeno.DataClasses.Global.PersonPreload PreLoading { get; set; }
    }
}
