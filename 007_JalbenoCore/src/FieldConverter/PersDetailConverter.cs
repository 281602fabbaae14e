/*
 * Exposes a person-detail record as named text fields, such as birth date, passport and
 * health-insurance data, for the converter framework. One static dictionary holds the field
 * definitions, keyed by name without regard to case, and every instance shares it. Each field
 * wraps a lambda that reads or derives its value from the current record. The three constructors
 * pass a single record, a list or an array straight to the base class, which owns the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class PersDetailConverter : ConverterBase<ts_DataPersonDetail>
    {
        /// <summary>
        /// Built once when the class is first used. Keys compare without regard to case, so
        /// "DateOfBirth" and "dateofbirth" find the same field. ToDictionary throws if two names
        /// differ only in case, and that makes the type initializer fail. Several fields fall back
        /// or derive: "taxOffice" uses the office's Fullname and falls back to TaxOfficeNote when
        /// no office is linked. "hasCivilName" tests the CivilName property, while "civilName"
        /// formats Person with "NC". "civilMiddlename" and "middlenames" both read MiddleNames.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fieldsLookup = new List<IConverterField>()
        {
            new DynamicDateTimeConverterField<ts_DataPersonDetail>("dateOfBirth", pd => pd.DateOfBirth),
            new DynamicConverterField<ts_DataPersonDetail>("age", (pd, s) => pd.GetAge()?.ToString()),
            new DynamicConverterField<ts_DataPersonDetail>("placeOfBirth", (pd, s) => pd.PlaceOfBirth),
            new DynamicConverterField<ts_DataPersonDetail>("nationality", (pd, s) => pd.Nationality),
            new DynamicConverterField<ts_DataPersonDetail>("notes", (pd, s) => pd.Memo),
            new DynamicConverterField<ts_DataPersonDetail>("biography", (pd, s) => pd.Person.Biography),
            new DynamicConverterField<ts_DataPersonDetail>("socialSecurityNo", (pd, s) => pd.SocialSecurityNumber),
            new DynamicConverterField<ts_DataPersonDetail>("taxOffice", (pd, s)=>pd.TaxOffice != null ? pd.TaxOffice.Fullname : pd.TaxOfficeNote),
            new DynamicConverterField<ts_DataPersonDetail>("taxNumber", (pd, s) => pd.TaxNumber),
            new DynamicConverterField<ts_DataPersonDetail>("stageSupplyNo", (pd, s) => pd.StageSupplyNo),
            new DynamicConverterField<ts_DataPersonDetail>("civilName", (pd, s)=>pd.Person.ToString("NC"))
            {
                Obsolete = new ObsoleteAttribute("use Person.civilName")
            },
            new DynamicBoolConverterField<ts_DataPersonDetail>("hasCivilName", detail => !String.IsNullOrEmpty(detail.CivilName)),
            new DynamicConverterField<ts_DataPersonDetail>("civilMiddlename", (pd, s) => pd.MiddleNames),
            new DynamicEnumConverterField<ts_DataPersonDetail>("familyStatus", pd => pd.FamilyStatusId, "name"),
            new DynamicConverterField<ts_DataPersonDetail>("salesTaxId", (pd, s) => pd.UstID),
            new DynamicConverterField<ts_DataPersonDetail>("passportNo", (pd, s) => pd.PassNumber),
            new DynamicConverterField<ts_DataPersonDetail>("passOffice", Resources.PersDetailConverter_PassOffice_Description, (pd, s) => pd.PassAmt),
            new DynamicConverterField<ts_DataPersonDetail>("passCity", Resources.PersDetailConverter_PassCity_Description, (pd, s) => pd.PassCity),
            new DynamicStringConverterField<ts_DataPersonDetail>("passPlaceOfIssue", Resources.PersDetailConverter_PassPlaceOfIssue_Description, pd =>
            {
                // IsNullOrEmpty treats null and "" alike, so a PassCity of "" still falls through
                // to PassAmt.
                if (!String.IsNullOrEmpty(pd.PassCity))
                {
                    return pd.PassCity;
                }
                // PassAmt is returned as it is, even if it is null or empty itself.
                return pd.PassAmt;
            }),
            new DynamicDateTimeConverterField<ts_DataPersonDetail>("passDateOfIssue", Resources.PersDetailConverter_PassDateOfIssue_Description, pd => pd.PassDateOfIssue, defaultFormat: "d"),
            new DynamicDateTimeConverterField<ts_DataPersonDetail>("passExpirationDate", Resources.PersDetailConverter_PassExpirationDate_Description, pd => pd.PassExpirationDate, defaultFormat: "d"),

            new DynamicConverterField<ts_DataPersonDetail>("healthinsurance", (pd, s) => pd.HealthInsurance == null ? string.Empty : pd.HealthInsurance.ToString()),
            new DynamicConverterField<ts_DataPersonDetail>("healthinsuranceno", (pd, s) => pd.HealthInsuranceNo),
            new DynamicEnumConverterField<ts_DataPersonDetail>("healthinsurancetype", pd => pd.HealthInsuranceType),
            new DynamicConverterField<ts_DataPersonDetail>("idcardissuedin", (pd, s) => pd.IdentityCardAuthority),
            new DynamicDateTimeConverterField<ts_DataPersonDetail>("idcardissuedon", pd => pd.IdentityCardDateOfIssue),
            new DynamicConverterField<ts_DataPersonDetail>("idcardno", (pd, s) => pd.IdentityCardNumber),
            new DynamicDateTimeConverterField<ts_DataPersonDetail>("iscardvalidto", pd => pd.IdentityCardDateOfExpiry),
            new DynamicConverterField<ts_DataPersonDetail>("middlenames", (pd, s) => pd.MiddleNames),
            new DynamicDateTimeConverterField<ts_DataPersonDetail>("dateofdeath", n => n.DayOfDeath)
        }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The record may be null, as the annotation allows; null is passed to the base unchanged.
        /// </summary>
        public PersDetailConverter([CanBeNull] ts_DataPersonDetail data) : base(data)
        {
        }

        public PersDetailConverter(IList<ts_DataPersonDetail> data) : base(data)
        {
        }

        public PersDetailConverter(ts_DataPersonDetail[] data) : base(data)
        {
        }

        /// <summary>
        /// The keys in m_fieldsLookup do not include this prefix.
        /// </summary>
        public override string FieldNamePrefix => "person.";

        /// <summary>
        /// Returns the shared static dictionary, not a copy, so a change made through any instance
        /// reaches all instances.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;
    }
}
