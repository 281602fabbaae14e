using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// Selects person statuses by the period they overlap, persons, contracts and status types. Canceled and
    /// rejected entries are left out unless asked for.
    /// </summary>
    public class PersStatusFilter : ts_DataFilter
    {
        public Zeitraum? Period { get; set; }
        public ts_DataPerson Person { get; set; }
        public IEnumerable<ts_DataPerson> Persons { get; set; }
        /// <summary>Person keys separated by ',' ("1,2,3").</summary>
        public string PersIds { get; set; }
        public IEnumerable<ts_DataContract> Contracts { get; set; }
        /// <summary>Statuses of persons in one of the contact categories.</summary>
        public IEnumerable<ts_DataContactCategory> ContactCategories { get; set; }
        /// <summary>The status types (shift types) to read; all when null.</summary>
        public IEnumerable<ts_DataAZTypen> PersAbsenceReasons { get; set; }
        /// <summary>Only statuses whose type books to one of the accounts.</summary>
        public IEnumerable<Perso.ts_DataTimeAccount> TimeAccounts { get; set; }
        public bool WithCanceled { get; set; }
        /// <summary>Reads the persons of the loaded entries into the cache at once.</summary>
        public bool PreloadPersons { get; set; }
        /// <summary>Only statuses shown publicly (the tables hold no such mark, so none is left out).</summary>
        public bool OnlyPublic { get; set; }
        /// <summary>Statuses whose type leaves the person so available (a type without a stored value counts as Unavailable).</summary>
        public AvailableStatus? AvailableStatus { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (Period is Zeitraum p)
            {
                q.Where($"{q.C("StartDate")} <= {q.P(p.End.Date)}");
                q.Where($"{q.C("EndDate")} >= {q.P(p.Start.Date)}");
            }
            if (Person != null) q.Equal("PersonId", Person.PersonId);
            if (Persons != null) q.In("PersonId", Persons.Select(n => n.PersonId).Distinct());
            if (!string.IsNullOrWhiteSpace(PersIds))
                q.In("PersonId", PersIds.Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries).Select(int.Parse));
            if (Contracts != null) q.In("ContractId", Contracts.Select(n => n.ContractId));
            if (ContactCategories != null)
            {
                var categories = ContactCategories.Select(n => n.ContactCategoryID).Distinct().ToList();
                q.Where(categories.Count == 0 ? "FALSE" : $"{q.C("PersonId")} IN (SELECT c.{q.C("PersonId", "PersonInCategories", "PersonInCategory")} FROM {q.T("PersonInCategories", "PersonInCategory")} c WHERE c.{q.C("PersonCategoryId", "PersonInCategories", "PersonInCategory")} IN ({string.Join(", ", categories.Select(n => q.P(n)))}))");
            }
            if (PersAbsenceReasons != null) q.In("ShiftTypeId", PersAbsenceReasons.Select(n => n.ShiftTypeId));
            if (TimeAccounts != null)
            {
                var accountIds = TimeAccounts.Where(n => n != null).Select(n => n.TimeAccountId).ToList();
                q.In("ShiftTypeId", Global.ts_evt.DataCache.GetMasterDataList<Perso.ts_DataAZTypen_C, Perso.ts_DataAZTypen>().Where(n => accountIds.Contains(n.TimeAccountId)).Select(n => n.ShiftTypeId));
            }
            if (AvailableStatus is AvailableStatus available)
                q.In("ShiftTypeId", Global.ts_evt.DataCache.GetMasterDataList<Perso.ts_DataAZTypen_C, Perso.ts_DataAZTypen>()
                    .Where(n => ((n.AvailableStatus == 0 ? Personal.AvailableStatus.Unavailable : n.AvailableStatus) & available) != 0).Select(n => n.ShiftTypeId));
            if (!WithCanceled) q.Where($"{q.C("ApprovalStatus")} < {q.P((short)DataTypes.Enums.eStatusStatus.rejected)}");
            q.OrderBy = $"{q.C("StartDate")}, {q.C("PersonStatusId")}";
        }
    }
}
