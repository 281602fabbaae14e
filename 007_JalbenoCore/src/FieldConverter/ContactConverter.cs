/*
 * Adapts a person record, optionally paired with letter data, to the converter framework as a
 * single pair or as a list of pairs. Field names and sub-converter prefixes are built once, in the
 * static constructor, and matched ignoring case. Each prefix maps to a factory that receives the
 * current pair and returns the converter for that related object. With null data, the factories
 * return converters holding no object, matching the no-argument constructor that exists for
 * listing field keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public partial class ContactConverter : ConverterBase<Tuple<ts_DataPerson, ZusatzDatenBrief>>
    {
        private readonly bool m_includeDefaultCostCenter;
        /// <summary>
        /// Field definitions by name; the static constructor fills it once for all instances.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup;
        private static readonly Dictionary<string, Func<Tuple<ts_DataPerson, ZusatzDatenBrief>, IConverter>> SubConverterLookup;
        /// <summary>
        /// Holds the same entries as SubConverterLookup minus the default cost center prefix.
        /// </summary>
        private static readonly Dictionary<string, Func<Tuple<ts_DataPerson, ZusatzDatenBrief>, IConverter>> SubConverterLookupWithoutDefaultCostCenter;
        private static List<Func<Tuple<ts_DataPerson, ZusatzDatenBrief>, IConverter>> DirectSubConverters;

        /// <summary>
        /// A null person passes null to the base, not a pair holding null, so no empty letter-data
        /// pair is created.
        /// </summary>
        public ContactConverter([CanBeNull] ts_DataPerson data, bool includeDefaultCostCenter)
            : base(data == null ? null : new Tuple<ts_DataPerson, ZusatzDatenBrief>(data, null))
        {
            m_includeDefaultCostCenter = includeDefaultCostCenter;
        }

        /// <summary>A converter without a person, for its field keys.</summary>
        public ContactConverter()
            : this((ts_DataPerson)null)
        { }

        public ContactConverter([CanBeNull] ts_DataPerson data)
            : this(data, true)
        { }

        public ContactConverter(IList<ts_DataPerson> persons)
            : this(persons as IEnumerable<ts_DataPerson>)
        {
            // The IEnumerable overload sets no flag, so it is set here after delegating.
            m_includeDefaultCostCenter = true;
        }

        public ContactConverter(ZusatzDatenBrief zusatzDatenBrief, ts_DataPerson person)
            : base(new Tuple<ts_DataPerson, ZusatzDatenBrief>(person, zusatzDatenBrief))
        {
            m_includeDefaultCostCenter = true;
        }

        public ContactConverter(Tuple<ts_DataPerson, ZusatzDatenBrief> data)
            : base(data)
        {
            m_includeDefaultCostCenter = true;
        }

        static ContactConverter()
        {
            // Duplicate field names, even ones differing only in case, make ToDictionary throw and
            // so fail type initialization.
            FieldsLookup = GetFields().ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

            SubConverterLookup = new Dictionary<string, Func<Tuple<ts_DataPerson, ZusatzDatenBrief>, IConverter>>(StringComparer.OrdinalIgnoreCase)
                                 {
                                     { "defaultCostCenter.", GetDefaultCostCenterConverter },
                                     { "address.", GetAddressConverter },
                                     { "agency.", GetAgencyConverter },
                                     { "agencyAgent.", GetAgencyAgentConverter },
                                     { "theater.", GetTheaterConverter },
                                     { "hotel.", GetHotelConverter },
                                     { "contactPerson.", GetContactPersonConverter },
                                     { "primaryContact.", GetPrimaryContactConverter },
                                     { "currentContract.", GetCurrentContractConverter },
                                     { "owner.", GetOwnerConverter },
                                     { "taxOffice.", GetTaxOfficeConverter },
                                     { "healthInsurance.", GetHealthInsuranceConverter },
                                     { "firstBankAccount.", GetFirstBankAccountConverter },
                                     { "salutation.", GetSalutationConverter }
                                 };

            SubConverterLookupWithoutDefaultCostCenter = new Dictionary<string, Func<Tuple<ts_DataPerson, ZusatzDatenBrief>, IConverter>>(SubConverterLookup, StringComparer.OrdinalIgnoreCase);
            // This removes the entry even though the key's case differs, because the copy uses the
            // case-insensitive comparer.
            SubConverterLookupWithoutDefaultCostCenter.Remove("DefaultCostCenter.");

            // Unlike the prefixed entries, these factories take no prefix key.
            DirectSubConverters = new List<Func<Tuple<ts_DataPerson, ZusatzDatenBrief>, IConverter>>()
                                  {
                                      GetPersDetailsConverter
                                  };
        }

        /// <summary>
        /// Null data gives a converter with no cost center, for key listing. A person without a
        /// default cost center gives an EmptyConverter instead, so a prefixed lookup still has a
        /// converter.
        /// </summary>
        private static IConverter GetDefaultCostCenterConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new CostCenterConverter(null);
            }
            // Item1 can be null, because the letter-data constructor accepts a null person.
            ts_DataCostCenter personCostCenter = data.Item1?.DefaultCostCenter;
            if (personCostCenter != null)
            {
                return new CostCenterConverter(personCostCenter);
            }
            return new EmptyConverter(string.Empty);
        }


        /// <summary>
        /// Follows the same three cases as the cost center factory. In the empty case, the
        /// EmptyConverter also gets a detail converter with no object and the "person." prefix.
        /// </summary>
        private static IConverter GetPersDetailsConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new PersDetailConverter((ts_DataPersonDetail)null);
            }
            else if (data.Item1?.PersDetails != null)
            {
                return new PersDetailConverter(data.Item1.PersDetails);
            }
            return new EmptyConverter("", new PersDetailConverter((ts_DataPersonDetail)null), "person.");
        }

        /// <summary>
        /// Wraps each person in a pair with null letter data. Select is lazy, and a null sequence
        /// passes null to the base.
        /// </summary>
        public ContactConverter(IEnumerable<ts_DataPerson> persons)
            : base(persons?.Select(p => new Tuple<ts_DataPerson, ZusatzDatenBrief>(p, null)))
        { }

        public ContactConverter(List<Tuple<ts_DataPerson, ZusatzDatenBrief>> data)
            : base(data)
        { }
    }
}
