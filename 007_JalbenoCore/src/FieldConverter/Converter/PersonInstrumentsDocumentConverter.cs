/*
 * Exposes a person's instruments document as named fields. These are a list field over the
 * instruments, three monetary sums over their current values, and sub-converters that pass
 * "document." and "insuredPerson." names on to the common document converter and the contact
 * converter. The field and sub-converter tables are static and shared by every instance. The
 * constructors only hand the single item, list or sequence to ConverterBase, and the overridden
 * properties return the shared tables.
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
    /// The three sums skip instruments that have no current monetary value, and they return 0 when
    /// Instruments is null. DutyValueSum keeps only instruments with a current duty insurance, and
    /// PrivateValueSum keeps only those with a current private insurance, so an instrument with
    /// both counts in both sums. Example: values 100 (duty), 50 (private) and 30 (neither) give
    /// ValueSum 180, DutyValueSum 100 and PrivateValueSum 50, each formatted with "N2".
    /// </summary>
    public class PersonInstrumentsDocumentConverter : ConverterBase<PersonInstrumentsDocumentData>
    {

        #region static fields
        /// <summary>
        /// Fields are keyed by name without regard to case, so "valuesum" finds ValueSum; two names
        /// equal under that comparison would make ToDictionary throw when the type is first used.
        /// The list field's filter returns true for every resource object, so no instrument is
        /// dropped whatever filter strings are passed.
        /// </summary>
        private static readonly Dictionary<String, IConverterField> FieldsDictionary = new IConverterField[]
        {
            new DynamicListConverterField<PersonInstrumentsDocumentData, DataClasses.Dispo.ts_DataResourceObject, ResourceObjectConverter>("insuredobjects", 
                (PersonInstrumentsDocumentData data)=>data.Instruments, 
                (PersonInstrumentsDocumentData data, IEnumerable<DataClasses.Dispo.ts_DataResourceObject> resourceobjects)=> new ResourceObjectConverter(resourceobjects),
                (DataClasses.Dispo.ts_DataResourceObject resourceObject, string[] filter) => true),
            new DynamicNumberConverterField<PersonInstrumentsDocumentData>("ValueSum", Properties.Resources.ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_ValueSum_Description,
                (PersonInstrumentsDocumentData data) => data.Instruments == null ? 0 : data.Instruments.Where(ro => ro.CurrentMonetaryValue != null).Select(ro => Convert.ToDouble(ro.CurrentMonetaryValue.MonetaryValue)).Sum()
                , "N2"),
            new DynamicNumberConverterField<PersonInstrumentsDocumentData>("DutyValueSum", Properties.Resources.ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_DutyValueSum_Description,
                (PersonInstrumentsDocumentData data) => data.Instruments == null ? 0 : data.Instruments.Where(r => r.CurrentDutyInsurance != null && r.CurrentMonetaryValue!=null).Select(ro => Convert.ToDouble(ro.CurrentMonetaryValue.MonetaryValue)).Sum()
                , "N2"),
            new DynamicNumberConverterField<PersonInstrumentsDocumentData>("PrivateValueSum", Properties.Resources.ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_PrivateValueSum_Description,
                (PersonInstrumentsDocumentData data) => data.Instruments == null ? 0 : data.Instruments.Where(r => r.CurrentPrivateInsurance != null && r.CurrentMonetaryValue != null).Select(ro => Convert.ToDouble(ro.CurrentMonetaryValue.MonetaryValue)).Sum()
                , "N2")
        }.ToDictionary(f=>f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Keys are name prefixes, matched without regard to case; each maps to a factory that
        /// builds the converter for the nested object from the current data item.
        /// </summary>
        private static readonly Dictionary<String, Func<PersonInstrumentsDocumentData, IConverter>> SubConverterDictionary = new Dictionary<String, Func<PersonInstrumentsDocumentData, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {"document.", GetCommonDocumentConverter},
            {"insuredPerson.", GetPersonConverter}
        };


        private static IConverter GetPersonConverter([CanBeNull] PersonInstrumentsDocumentData data)
        {
            // Null data still yields a ContactConverter, built over a null person, so callers
            // never receive null here; the cast selects the ts_DataPerson constructor overload.
            if (data == null)
            {
                return new ContactConverter(null as ts_DataPerson);
            }

            return new ContactConverter(data.Person);
        }
        #endregion // static fields

        #region Constructor
        public PersonInstrumentsDocumentConverter([CanBeNull]PersonInstrumentsDocumentData data)
            : base(data)
        {
        }
        public PersonInstrumentsDocumentConverter([CanBeNull]IList<PersonInstrumentsDocumentData> data)
            : base(data)
        {
        }
        public PersonInstrumentsDocumentConverter([CanBeNull]IEnumerable<PersonInstrumentsDocumentData> data)
            : base(data)
        {
        }
        #endregion // Constructor

        [NotNull]
        private static IConverter GetCommonDocumentConverter([CanBeNull]PersonInstrumentsDocumentData data)
        {
            // Follows the same pattern as GetPersonConverter: a null item gives a
            // CommonDocumentDataConverter over null document data, with the cast choosing the
            // CommonDocumentData overload.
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
                // PersonInsurancesDocumentConverter returns this same prefix.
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
                return FieldsDictionary;
            }
        }

        /// <summary>
        /// gets the Subconverter
        /// </summary>
        public override Dictionary<String, Func<PersonInstrumentsDocumentData, IConverter>> SubConverter
        {
            get
            {
                return SubConverterDictionary;
            }
        }
        #endregion // Properties

    }
}
