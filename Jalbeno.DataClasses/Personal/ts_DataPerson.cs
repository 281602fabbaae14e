using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A person (table Persons).</summary>
    [ts_Table("PersonId", "Persons", "People", "Person")]
    public class ts_DataPerson : ts_DataBase
    {
        private List<ts_DataContract> m_contracts;
        private List<ts_DataKom> m_comEntries;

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
        /// <summary>
        /// A placeholder person, not a real one: the collective person or the template cast person of a role type.
        /// </summary>
        public bool IsEmptyType => !IsNew && ts_evt.DataCache.GetMasterDataList<Dispo.ts_DataRoleType_C, Dispo.ts_DataRoleType>()
            .Any(n => n.CollectivePersonId == PersonId || n.TemplateCastPersonId == PersonId);

        public string FullName => string.Join(" ", new[] { FirstName, LastName }.Where(n => !string.IsNullOrEmpty(n)));
        public string Fullname => FullName;

        /// <summary>The person's contracts, read on first use.</summary>
        public IList<ts_DataContract> Contracts => m_contracts ??= IsNew ? new List<ts_DataContract>() : new ts_DataContract_C(Connection ?? ts_evt.aktConnection, new ContractFilter { PersonId = PersonId }).ToList();

        /// <summary>The person's contact entries (phone, e-mail, ...), read on first use.</summary>
        /// <summary>The contact entries (legacy name of ComEntries).</summary>
        public IList<ts_DataKom> Kommunikations => ComEntries;
        public IList<ts_DataKom> ComEntries => m_comEntries ??= IsNew ? new List<ts_DataKom>() : new ts_DataPersonContactData_C(Connection ?? ts_evt.aktConnection, this).Cast<ts_DataKom>().ToList();

        /// <summary>The person's qualifications.</summary>
        public IList<ts_DataQualification_Person> Qualifications => IsNew ? new List<ts_DataQualification_Person>() : new ts_DataQualification_Person_C(Connection ?? ts_evt.aktConnection, this).ToList();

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

        private ts_DataPersonDetail m_details;
        private bool m_detailsRead;
        /// <summary>The person's details (birth, civil name, passport, tax, ...); null when none are stored.</summary>
        public ts_DataPersonDetail PersDetails
        {
            get
            {
                if (!m_detailsRead && !IsNew) { m_details = new ts_DataPersonDetail_C(Connection ?? ts_evt.aktConnection, PersonId).FirstOrDefault(); m_detailsRead = true; }
                return m_details;
            }
        }

        public ts_DataPersonEmployee PersonEmployee => IsNew ? null : new ts_DataPersonEmployee_C(Connection ?? ts_evt.aktConnection, PersonId).FirstOrDefault();
        public Jalbeno.DataClasses.Budget.ts_DataCostCenter DefaultCostCenter => PersonEmployee?.DefaultCostCenter;
        private List<Measures.ts_DataMeasureParticipation> m_measureParticipations;
        /// <summary>The person's participations in measures (trainings, instructions), read on first use.</summary>
        public IList<Measures.ts_DataMeasureParticipation> MeasureParticipations => m_measureParticipations ??= IsNew ? new List<Measures.ts_DataMeasureParticipation>()
            : new Measures.ts_DataMeasureParticipation_C(Connection ?? ts_evt.aktConnection, this).ToList();
        public ts_DataOwnerGroup BesitzerGruppe => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);

        public string Function { get => Get<string>("FunctionName"); set => Set("FunctionName", value); }
        public bool PrintFunctionInAddress { get => Get<bool>("PrintFunctionInAddress"); set => Set("PrintFunctionInAddress", value); }
        public bool IsOfficialOrDignitary { get => Get<bool>("IsOfficialOrDignitary"); set => Set("IsOfficialOrDignitary", value); }
        public string SalutationInOpening { get => Get<string>("SalutationInOpening"); set => Set("SalutationInOpening", value); }
        public int? PreferredAddress { get => Get<int?>("PreferredAddress"); set => Set("PreferredAddress", value); }
        public string Biography { get => Get<string>("Biography"); set => Set("Biography", value); }
        public string lastname => LastName;
        public DateTime CreateAt => Created;
        public DateTime? Birthday => PersDetails?.DateOfBirth;
        public bool IsCompany => DataAnrede?.SalutationType == SalutationType.Company;

        /// <summary>The salutation's name (Mr, Ms, ...).</summary>
        public string Salutations => DataAnrede?.Name ?? string.Empty;
        /// <summary>The full salutation: salutation, title and name.</summary>
        public string AnredeName() => string.Join(" ", new[] { DataAnrede?.SalutationInAddress ?? DataAnrede?.Name, Title, FirstName, LastName }.Where(n => !string.IsNullOrEmpty(n)));
        /// <summary>The opening of a letter to the person: the one stored, else salutation, title and last name.</summary>
        public string AnsprachePersoenlich => !string.IsNullOrEmpty(SalutationInOpening) ? SalutationInOpening
            : string.Join(" ", new[] { DataAnrede?.Name, Title, LastName }.Where(n => !string.IsNullOrEmpty(n)));
        /// <summary>The opening of a letter to the person as the contact of a company (the company's name is not part of it).</summary>
        public string AnsprachePrimaer => AnsprachePersoenlich;

        public string CivilFirstNameValue => PersDetails?.CivilFirstName;
        public string CivilLastNameValue => PersDetails?.CivilName;
        public bool HasCivilName => !string.IsNullOrEmpty(CivilFirstNameValue) || !string.IsNullOrEmpty(CivilLastNameValue);
        public string EffectiveCivilFirstName => string.IsNullOrEmpty(CivilFirstNameValue) ? FirstName : CivilFirstNameValue;
        public string EffectiveCivilLastName => string.IsNullOrEmpty(CivilLastNameValue) ? LastName : CivilLastNameValue;

        /// <summary>The preferred address, else the first by order.</summary>
        public ts_DataPersonAddress PrimaerAdresse => Adressen.FirstOrDefault(a => a.AddressId == PreferredAddress) ?? Adressen.OrderBy(a => a.Sort).FirstOrDefault();
        public string Street => PrimaerAdresse?.Street;
        public string PostCode => PrimaerAdresse?.PostCode;
        public string City => PrimaerAdresse?.City;
        /// <summary>The country code of the primary address.</summary>
        public string Land => PrimaerAdresse?.Country?.Code;

        private List<ts_DataPersonChild> m_parentContacts;
        /// <summary>The relations in which this person is the related one (the other person is the parent).</summary>
        public IList<ts_DataPersonChild> ParentKontakt => m_parentContacts ??= IsNew ? new List<ts_DataPersonChild>()
            : new ts_DataPersonChild_C(Connection ?? ts_evt.aktConnection, new ByColumn("ChildPersonId", PersonId)).ToList();

        /// <summary>The active relation to the company the person depends on (employee of), first by order.</summary>
        public ts_DataPersonChild PrimaryCompanyRelation => ParentKontakt.Where(n => !n.IsInactive && n.ArtOfRelation == ts_DataPersonChild.PersonRelationType.IsInAbhangigkeitVon).OrderBy(n => n.Sort).FirstOrDefault();
        public ts_DataPerson PrimaerFirma => PrimaryCompanyRelation?.Parent;

        /// <summary>The active contact person of the person (a company), first by order.</summary>
        public ts_DataPerson GetContactPerson() => ChildKontakte.Where(n => !n.IsInactive && n.ArtOfRelation == ts_DataPersonChild.PersonRelationType.MandateAnsprechpartner).OrderBy(n => n.Sort).FirstOrDefault()?.ChildPers;

        private List<ts_DataPersonInCategory> m_categories;
        public IList<ts_DataPersonInCategory> ContactCategories => m_categories ??= IsNew ? new List<ts_DataPersonInCategory>() : new ts_DataPersonInCategory_C(Connection ?? ts_evt.aktConnection, this).ToList();
        /// <summary>The person's first contact category (by the categories' order); null when there is none.</summary>
        public ts_DataContactCategory ContactCategory => ContactCategories.Select(n => n.ContactCategory).Where(n => n != null).OrderBy(n => n.Sort).FirstOrDefault();
        public int ContactCategoryId => ContactCategory?.ContactCategoryID ?? 0;
        public bool ContainsPersonCategoryType(ts_DataContactCategory.ralviVianCategoryType type) => ContactCategories.Any(n => n.ContactCategory?.PersonCategoryType == type);

        public IList<ts_DataPersonAdditionalData> ZusatzDaten => IsNew ? new List<ts_DataPersonAdditionalData>() : new ts_DataPersonAdditionalData_C(Connection ?? ts_evt.aktConnection, this).ToList();
        public IList<ts_DataPersonPermission> PermissionGroups => IsNew ? new List<ts_DataPersonPermission>() : new ts_DataPersonPermission_C(Connection ?? ts_evt.aktConnection, this).ToList();
        public IList<ts_DataPersonMemo> Kontaktnotizen => IsNew ? new List<ts_DataPersonMemo>() : new ts_DataPersonMemo_C(Connection ?? ts_evt.aktConnection, this).ToList();
        /// <summary>The person's value of the known field; null when the person has none.</summary>
        public ts_DataPersonFieldData GetPersonKnownField(ts_DataPersonField.KnownPersonFields field)
            => PersonFieldData.FirstOrDefault(n => n.PersDataCategory?.KnownField == field);
        /// <summary>Gender from the salutation: "m", "f" or empty.</summary>
        public string Sex => DataAnrede?.Sex ?? string.Empty;
        public string BiographyEnglish => GetPersonKnownField(ts_DataPersonField.KnownPersonFields.BiographyEnglish)?.TextValue;
        public IList<ts_DataPersonFieldData> PersonFieldData => IsNew ? new List<ts_DataPersonFieldData>() : new ts_DataPersonFieldData_C(Connection ?? ts_evt.aktConnection, this).ToList();
        public IList<ts_DataAudition> Auditions => IsNew ? new List<ts_DataAudition>() : new ts_DataAudition_C(Connection ?? ts_evt.aktConnection, this).ToList();

        public IList<ts_DataBankAccount> BankAccounts => IsNew ? new List<ts_DataBankAccount>() : new ts_DataBankAccount_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.Sort).ToList();
        public IList<ts_DataBankAccount> ActiveBankAccounts => BankAccounts.Where(n => !n.IsInactive).ToList();

        /// <summary>The resource objects (costumes, ...) made for or lent to the person.</summary>
        public IList<Jalbeno.DataClasses.Dispo.ts_DataResourceObject> ResourceObjects => IsNew ? new List<Jalbeno.DataClasses.Dispo.ts_DataResourceObject>()
            : ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<Jalbeno.DataClasses.Dispo.ts_DataResourceObject_C, Jalbeno.DataClasses.Dispo.ts_DataResourceObject>(
                new Jalbeno.DataClasses.Dispo.ts_DataResourceObjectPersons_C(Connection ?? ts_evt.aktConnection, this).Select(n => n.ResourceObjectId).Distinct().ToList()).Where(n => n != null).ToList();

        /// <summary>The latest change of the person or of its addresses, contact entries and details.</summary>
        public DateTime? LastModifiedOnWholePerson => GetLastModifiedInfo()?.LastModifiedOn;

        public LastModifiedInfo GetLastModifiedInfo()
        {
            if (IsNew) return null;
            var rows = new List<ts_DataBase> { this };
            rows.AddRange(Adressen);
            rows.AddRange(ComEntries);
            if (PersDetails != null) rows.Add(PersDetails);
            var last = rows.Where(n => n.LastModifiedValue.HasValue).OrderByDescending(n => n.LastModifiedValue).FirstOrDefault();
            return last == null ? null : new LastModifiedInfo(last.LastModifiedValue.Value, last.UserNameModified);
        }

        /// <summary>The person's first e-mail address (business or private); empty when there is none.</summary>
        public string Mail { get => GetContactData(ts_DataCommunicationType.KomTyp.Email, null); set { var entry = ComEntries.Where(e => !string.IsNullOrEmpty(e.DataValue) && e.CommunicationEntryType?.Medium == ts_DataCommunicationType.KomTyp.Email).OrderBy(e => e.Sort).FirstOrDefault(); if (entry != null) entry.DataValue = value; } }

        /// <summary>The person's first fax number (business or private); empty when there is none.</summary>
        public string Fax { get => GetContactData(ts_DataCommunicationType.KomTyp.Fax, null); set { var entry = ComEntries.Where(e => !string.IsNullOrEmpty(e.DataValue) && e.CommunicationEntryType?.Medium == ts_DataCommunicationType.KomTyp.Fax).OrderBy(e => e.Sort).FirstOrDefault(); if (entry != null) entry.DataValue = value; } }
    }
}
