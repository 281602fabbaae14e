/*
 * Holds a person's personal details as one row of PersonDetails keyed by PersonId, and each
 * property reads or writes a column by name. The date setters keep only the date part, so whole
 * days are stored. The person, the tax office and the health insurance are looked up in the data
 * cache by their ids. GetAge works out whole years of age from the stored dates.
 */
using System;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The personal details of a person: birth, civil name, passport, identity card, tax and health insurance (table PersonDetails, one row per person).</summary>
    [ts_Table("PersonId", "PersonDetails", "PersonDetail")]
    public class ts_DataPersonDetail : ts_DataBase
    {
        /// <summary>
        /// These numbers are what column FamilyStatusId holds, so existing members must keep their
        /// values or stored rows would read differently.
        /// </summary>
        public enum eFamilyStatus
        {
            Unknown = 0,
            Single = 1,
            Married = 2,
            Divorced = 3,
            Widowed = 4,
            RegisteredPartnership = 5,
            Separated = 6,
        }

        /// <summary>
        /// These numbers are the values of column HealthInsuranceType, with None as 0.
        /// </summary>
        public enum eHealthInsuranceType
        {
            None = 0,
            Statutory = 1,
            Private = 2,
            Voluntary = 3,
        }

        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int? HealthInsuranceId { get => Get<int?>("HealthInsuranceId"); set => Set("HealthInsuranceId", value); }
        public int? TaxOfficeId { get => Get<int?>("TaxOfficeId"); set => Set("TaxOfficeId", value); }
        public string CivilName { get => Get<string>("CivilName"); set => Set("CivilName", value); }
        public string CivilFirstName { get => Get<string>("CivilFirstName"); set => Set("CivilFirstName", value); }
        public string MiddleNames { get => Get<string>("MiddleNames"); set => Set("MiddleNames", value); }
        public DateTime? DateOfBirth { get => Get<DateTime?>("DateOfBirth"); set => Set("DateOfBirth", value?.Date); }
        /// <summary>
        /// When this is set, GetAge counts up to this day instead of today.
        /// </summary>
        public DateTime? DayOfDeath { get => Get<DateTime?>("DayOfDeath"); set => Set("DayOfDeath", value?.Date); }
        public string PlaceOfBirth { get => Get<string>("PlaceOfBirth"); set => Set("PlaceOfBirth", value); }
        public string Nationality { get => Get<string>("Nationality"); set => Set("Nationality", value); }
        public string Memo { get => Get<string>("Memo"); set => Set("Memo", value); }
        public eFamilyStatus FamilyStatusId { get => Get<eFamilyStatus>("FamilyStatusId"); set => Set("FamilyStatusId", value); }
        public string SocialSecurityNumber { get => Get<string>("SocialSecurityNumber"); set => Set("SocialSecurityNumber", value); }
        public string TaxNumber { get => Get<string>("TaxNumber"); set => Set("TaxNumber", value); }
        public string TaxOfficeNote { get => Get<string>("TaxOfficeNote"); set => Set("TaxOfficeNote", value); }
        /// <summary>
        /// The property is spelled UstID, and the column it maps to is UstId.
        /// </summary>
        public string UstID { get => Get<string>("UstId"); set => Set("UstId", value); }
        public string StageSupplyNo { get => Get<string>("StageSupplyNo"); set => Set("StageSupplyNo", value); }
        public string PassNumber { get => Get<string>("PassNumber"); set => Set("PassNumber", value); }
        /// <summary>The authority (Amt) and the city that issued the passport.</summary>
        public string PassAmt { get => Get<string>("PassAmt"); set => Set("PassAmt", value); }
        public string PassCity { get => Get<string>("PassCity"); set => Set("PassCity", value); }
        public DateTime? PassDateOfIssue { get => Get<DateTime?>("PassDateOfIssue"); set => Set("PassDateOfIssue", value?.Date); }
        public DateTime? PassExpirationDate { get => Get<DateTime?>("PassExpirationDate"); set => Set("PassExpirationDate", value?.Date); }
        public string IdentityCardNumber { get => Get<string>("IdentityCardNumber"); set => Set("IdentityCardNumber", value); }
        public string IdentityCardAuthority { get => Get<string>("IdentityCardAuthority"); set => Set("IdentityCardAuthority", value); }
        public DateTime? IdentityCardDateOfIssue { get => Get<DateTime?>("IdentityCardDateOfIssue"); set => Set("IdentityCardDateOfIssue", value?.Date); }
        public DateTime? IdentityCardDateOfExpiry { get => Get<DateTime?>("IdentityCardDateOfExpiry"); set => Set("IdentityCardDateOfExpiry", value?.Date); }
        public string HealthInsuranceNo { get => Get<string>("HealthInsuranceNo"); set => Set("HealthInsuranceNo", value); }
        public eHealthInsuranceType HealthInsuranceType { get => Get<eHealthInsuranceType>("HealthInsuranceType"); set => Set("HealthInsuranceType", value); }

        /// <summary>
        /// This is null when the data cache has no person with this PersonId.
        /// </summary>
        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
        /// <summary>The tax office and the health insurance are contacts (persons) of their own.</summary>
        public ts_DataPerson TaxOffice => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(TaxOfficeId);
        /// <summary>
        /// Like TaxOffice, this passes a nullable id to the cache lookup, so an unset id is handed
        /// on as null.
        /// </summary>
        public ts_DataPerson HealthInsurance => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(HealthInsuranceId);

        /// <summary>The age in whole years today (or on the day of death); null without a date of birth.</summary>
        public int? GetAge()
        {
            if (DateOfBirth is not DateTime birth) return null;
            // The end day is the day of death if one is set, and today otherwise; .Date drops any
            // time part.
            var day = (DayOfDeath ?? DateTime.Today).Date;
            // A plain difference of calendar years, which is one too high while that year's
            // birthday is still ahead.
            var age = day.Year - birth.Year;
            // For example, a birth in August and a day in May 24 years later give 24 above, but
            // birth plus 24 years still lies after that day, so the age becomes 23. For a birth on
            // 29 February, AddYears moves to 28 February in other years, so the new year of age
            // starts on that day.
            if (day < birth.AddYears(age)) age--;
            return age;
        }

        /// <summary>The tax identification number.</summary>
        public string TIN { get => Get<string>("TIN"); set => Set("TIN", value); }
    }
}
