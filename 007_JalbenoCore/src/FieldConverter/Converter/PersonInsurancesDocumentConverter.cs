/*
 * Exposes a person's insurances document as named fields. These are a list field over the
 * insurances, three sums over the current monetary values of the insured resource objects, and
 * sub-converters for "document." and "person." names. The tables are static and shared by all
 * instances; the constructors forward the single item, list or sequence to ConverterBase, and the
 * properties return the shared tables. The person sub-converter is keyed "person." here, whereas
 * PersonInstrumentsDocumentConverter uses "insuredPerson.", while both converters report the same
 * field name prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// The sums read each insurance's ResourceObject.CurrentMonetaryValue and skip insurances where
    /// it is null. ValueSum takes all the rest, DutyValueSum takes those with IsPrivateInsurance
    /// false, and PrivateValueSum takes those with it true. Each valued insurance therefore lands
    /// in exactly one of the two split sums, and together they cover the same insurances as
    /// ValueSum.
    /// </summary>
    public class PersonInsurancesDocumentConverter : ConverterBase<PersonInsurancesDocumentData>
    {

        #region static fields
        /// <summary>
        /// Names are matched without regard to case, and a duplicate name under that comparison
        /// would make ToDictionary throw on first use of the type. The list field's filter accepts
        /// every insurance regardless of the filter strings.
        /// </summary>
        private static readonly Dictionary<String, IConverterField> FieldsDictionary = new IConverterField[]
        {
            new DynamicListConverterField<PersonInsurancesDocumentData, DataClasses.Dispo.ts_DataResourceObjectInsurance, ResourceObjectInsuranceConverter>("insurances", 
                (PersonInsurancesDocumentData data)=>data.Insurances, 
                (PersonInsurancesDocumentData data, IEnumerable<DataClasses.Dispo.ts_DataResourceObjectInsurance> insurances)=> new ResourceObjectInsuranceConverter(insurances),
                (DataClasses.Dispo.ts_DataResourceObjectInsurance insurance, string[] filter) => true),
            new DynamicNumberConverterField<PersonInsurancesDocumentData>("ValueSum", Properties.Resources.ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_ValueSum_Description,
                (PersonInsurancesDocumentData data) => 
                {
                    // Without this check Where would be called on a null sequence and throw; a
                    // missing list instead yields 0, which is formatted with "N2" like any other
                    // sum.
                    if (data.Insurances == null)
                    {
                        return 0;
                    }
                    return data.Insurances.Where(i => i.ResourceObject.CurrentMonetaryValue != null).Select(i => Convert.ToDouble(i.ResourceObject.CurrentMonetaryValue.MonetaryValue)).Sum();
                }
                , "N2"),
            new DynamicNumberConverterField<PersonInsurancesDocumentData>("DutyValueSum", Properties.Resources.ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_DutyValueSum_Description,
                (PersonInsurancesDocumentData data) => 
                {
                    if (data.Insurances == null)
                    {
                        return 0;
                    }
                    // Example: a private insurance worth 200, a non-private one worth 80 and one
                    // with no current value give ValueSum 280, PrivateValueSum 200 and
                    // DutyValueSum 80.
                    return data.Insurances.Where(i => !i.IsPrivateInsurance && i.ResourceObject.CurrentMonetaryValue != null).Select(i => Convert.ToDouble(i.ResourceObject.CurrentMonetaryValue.MonetaryValue)).Sum();
                }, 
                "N2"),
            new DynamicNumberConverterField<PersonInsurancesDocumentData>("PrivateValueSum", Properties.Resources.ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_PrivateValueSum_Description,
                (PersonInsurancesDocumentData data) =>
                {
                    if (data.Insurances == null)
                    {
                        return 0;
                    }
                    return data.Insurances.Where(i => i.IsPrivateInsurance && i.ResourceObject.CurrentMonetaryValue != null).Select(i => Convert.ToDouble(i.ResourceObject.CurrentMonetaryValue.MonetaryValue)).Sum();
                }, 
                "N2")
        }.ToDictionary(f=>f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Prefix keys are compared without regard to case; each factory receives the current data
        /// item and returns the converter for the nested object.
        /// </summary>
        private static readonly Dictionary<String, Func<PersonInsurancesDocumentData, IConverter>> SubConverterDictionary = new Dictionary<string, Func<PersonInsurancesDocumentData, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {"document.", GetCommonDocumentConverter},
            {"person.", GetPersonConverter}
        };


        private static IConverter GetPersonConverter([CanBeNull] PersonInsurancesDocumentData data)
        {
            // A null item still gets a ContactConverter, over a null person, so the factory never
            // returns null; the cast picks the ts_DataPerson overload.
            if (data == null)
            {
                return new ContactConverter(null as ts_DataPerson);
            }

            return new ContactConverter(data.Person);
        }
        #endregion // static fields

        #region Constructor
        public PersonInsurancesDocumentConverter([CanBeNull]PersonInsurancesDocumentData data)
            : base(data)
        {
        }
        public PersonInsurancesDocumentConverter([CanBeNull]IList<PersonInsurancesDocumentData> data)
            : base(data)
        {
        }
        public PersonInsurancesDocumentConverter([CanBeNull]IEnumerable<PersonInsurancesDocumentData> data)
            : base(data)
        {
        }
        #endregion // Constructor

        [NotNull]
        private static IConverter GetCommonDocumentConverter([CanBeNull]PersonInsurancesDocumentData data)
        {
            // As with the person factory, null data produces a CommonDocumentDataConverter over
            // null document data instead of a null converter.
            if (data == null)
            {
                return new CommonDocumentDataConverter(null as CommonDocumentData);
            }

            return new CommonDocumentDataConverter(data.DocumentData);
        }

        #region Properties
        /// <summary>
        /// gets the FieldnamePrefix "insurancedocument."
        /// </summary>
        public override string FieldNamePrefix
        {
            get
            {
                return "insurancedocument.";
            }
        }

        /// <summary>
        /// gets the Fields
        /// </summary>
        public override Dictionary<String, IConverterField> Fields
        {
            get
            {
                // Returns the shared static dictionary itself, not a copy, so any change made
                // through this property is seen by every instance.
                return FieldsDictionary;
            }
        }

        /// <summary>
        /// gets the Subconverter
        /// </summary>
        public override Dictionary<String, Func<PersonInsurancesDocumentData, IConverter>> SubConverter
        {
            get
            {
                return SubConverterDictionary;
            }
        }
        #endregion // Properties

    }
}
