using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A person (table Persons).</summary>
    [ts_Table("PersonId", "Persons", "People", "Person")]
    public class ts_DataPerson : ts_DataBase
    {
        private List<ts_DataContract> m_contracts;
        private List<ts_DataPersonContactData> m_comEntries;

        public int PersonId => Get<int>("PersonId");
        public string FirstName { get => Get<string>("FirstName"); set => Set("FirstName", value); }
        public string LastName { get => Get<string>("LastName"); set => Set("LastName", value); }
        public string FirstNameCode { get => Get<string>("FirstNameCode"); set => Set("FirstNameCode", value); }
        public string KeyName { get => Get<string>("KeyName"); set => Set("KeyName", value); }
        public string MatchCode { get => Get<string>("MatchCode"); set => Set("MatchCode", value); }
        public string CompanyName { get => Get<string>("CompanyName"); set => Set("CompanyName", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int SalutationId { get => Get<int>("SalutationId"); set => Set("SalutationId", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }

        public string FullName => string.Join(" ", new[] { FirstName, LastName }.Where(n => !string.IsNullOrEmpty(n)));
        public string Fullname => FullName;

        /// <summary>The person's contracts, read on first use.</summary>
        public IList<ts_DataContract> Contracts => m_contracts ??= IsNew ? new List<ts_DataContract>() : new ts_DataContract_C(Connection ?? ts_evt.aktConnection, new ContractFilter { PersonId = PersonId }).ToList();

        /// <summary>The person's contact entries (phone, e-mail, ...), read on first use.</summary>
        public IList<ts_DataPersonContactData> ComEntries => m_comEntries ??= IsNew ? new List<ts_DataPersonContactData>() : new ts_DataPersonContactData_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The person's qualifications.</summary>
        public IList<ts_DataPersonQualification> Qualifications => IsNew ? new List<ts_DataPersonQualification>() : new ts_DataPersonQualification_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>"N": "First Last"; "L": "Last, First"; otherwise the full name.</summary>
        private List<ts_DataPersonAddress> m_addresses;
        /// <summary>The person's addresses, in their order.</summary>
        public IList<ts_DataPersonAddress> Adressen => m_addresses ??= IsNew ? new List<ts_DataPersonAddress>() : new ts_DataPersonAddress_C(Connection ?? ts_evt.aktConnection, this).ToList();

        private List<ts_DataPersonChild> m_childContacts;
        /// <summary>The person's relations to other persons, in their order.</summary>
        public IList<ts_DataPersonChild> ChildKontakte => m_childContacts ??= IsNew ? new List<ts_DataPersonChild>() : new ts_DataPersonChild_C(Connection ?? ts_evt.aktConnection, this).ToList();

        private List<ts_DataBodyMeasurement> m_bodyMeasurements;
        /// <summary>The person's body measurements, oldest first.</summary>
        public IList<ts_DataBodyMeasurement> BodyMeasurements => m_bodyMeasurements ??= IsNew ? new List<ts_DataBodyMeasurement>() : new ts_DataBodyMeasurement_C(Connection ?? ts_evt.aktConnection, this).ToList();

        public string ToString(string format) => format switch
        {
            "L" => string.Join(", ", new[] { LastName, FirstName }.Where(n => !string.IsNullOrEmpty(n))),
            _ => FullName,
        };

        public override string ToString() => FullName;

        /// <summary>
        /// The value of the person's first contact entry (by sort order) of that medium: a business one (commercial true),
        /// a private one (false) or any (null); empty when there is none.
        /// </summary>
        public string GetContactData(ts_DataCommunicationType.KomTyp medium, bool? commercial)
            => ComEntries.Where(e => !string.IsNullOrEmpty(e.DataValue) && e.CommunicationEntryType?.Medium == medium
                                     && (commercial == null || e.CommunicationEntryType.IsCommercial == commercial.Value))
                .OrderBy(e => e.Sort).Select(e => e.DataValue).FirstOrDefault() ?? string.Empty;

        /// <summary>The academic title (Persons.AcademicTitle).</summary>
        public string Title { get => Get<string>("AcademicTitle"); set => Set("AcademicTitle", value); }
        public string PersonnelNo { get => Get<string>("PersonnelNo"); set => Set("PersonnelNo", value); }
        public ts_DataSalutation DataAnrede => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSalutation_C, ts_DataSalutation>(SalutationId);

        /// <summary>The postal address (lines) of the person's first address by sort order; the name alone when there is none.</summary>
        public string Adresse => Adressen.OrderBy(a => a.Sort).FirstOrDefault()?.Adresse() ?? FullName;

        /// <summary>
        /// The person's contract (not canceled) valid in the period: with onlyPrimaryContract only a primary one, otherwise
        /// a primary one before the others; the latest start first. Null when there is none.
        /// </summary>
        public ts_DataContract GetContract(Jalbeno.Framework.Tools.Zeitraum period, bool onlyPrimaryContract)
            => Contracts.Where(c => !c.IsCanceled && c.Period.OverlapsWith(period) && (!onlyPrimaryContract || c.IsPrimaryContract))
                .OrderByDescending(c => c.IsPrimaryContract).ThenByDescending(c => c.StartDate ?? System.DateTime.MinValue).FirstOrDefault();
    }
}
