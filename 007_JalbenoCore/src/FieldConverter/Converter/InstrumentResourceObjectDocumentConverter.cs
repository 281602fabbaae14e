/*
 * Turns a person's instruments document into template fields under "insurancedocument.". One list
 * field hands each instrument to a ResourceObjectConverter, and three number fields total the
 * monetary values. Fields under "document." and "insuredPerson." go through the sub-converter
 * table to a CommonDocumentDataConverter over DocumentData and a ContactConverter over Person. A
 * null document still yields both sub-converters, each wrapping null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataTypes;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class InstrumentResourceObjectDocumentConverter : ConverterBase<PersonInstrumentsDocumentData>
    {
        /// <summary>
        /// The list predicate always returns true, so every instrument is listed. ValueSum adds
        /// MonetaryValue for each instrument that has a CurrentMonetaryValue. DutyValueSum and
        /// PrivateValueSum also require the matching insurance. For example, 100 with duty, 50 with
        /// private and a duty item without a value give 150, 100 and 50. A null Instruments list
        /// gives 0. An item with both insurances counts in both sums, so those two sums can exceed
        /// ValueSum.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsDictionary = new IConverterField[]
        {
            new DynamicListConverterField<
                PersonInstrumentsDocumentData,
                ts_DataResourceObject,
                ResourceObjectConverter>("insuredobjects", data => data.Instruments, (data, resourceobjects) => new ResourceObjectConverter(resourceobjects), (pg, s) => true),
            new DynamicNumberConverterField<PersonInstrumentsDocumentData>("ValueSum", Resources.ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_ValueSum_Description, data => { return data.Instruments != null ? data.Instruments.Where(ro => ro.CurrentMonetaryValue != null).Select(ro => Convert.ToDouble(ro.CurrentMonetaryValue.MonetaryValue)).Sum() : 0; }, "N2"),
            new DynamicNumberConverterField<PersonInstrumentsDocumentData>("DutyValueSum", Resources.ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_DutyValueSum_Description, data => { return data.Instruments != null ? data.Instruments.Where(r => r.CurrentDutyInsurance != null && r.CurrentMonetaryValue != null).Select(ro => Convert.ToDouble(ro.CurrentMonetaryValue.MonetaryValue)).Sum() : 0; }, "N2"),
            new DynamicNumberConverterField<PersonInstrumentsDocumentData>("PrivateValueSum", Resources.ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_PrivateValueSum_Description, data => { return data.Instruments != null ? data.Instruments.Where(r => r.CurrentPrivateInsurance != null && r.CurrentMonetaryValue != null).Select(ro => Convert.ToDouble(ro.CurrentMonetaryValue.MonetaryValue)).Sum() : 0; }, "N2"),
        }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Maps each field-name prefix, ignoring case, to a factory that receives the whole
        /// document data.
        /// </summary>
        private static readonly Dictionary<string, Func<PersonInstrumentsDocumentData, IConverter>> SubConverterDictionary = new Dictionary<string, Func<PersonInstrumentsDocumentData, IConverter>>(StringComparer.OrdinalIgnoreCase) {
            {"document.", GetCommonDocumentConverter },
            {"insuredPerson.", GetPersonConverter }
        };

        /// <summary>
        /// A null document still returns a ContactConverter, built over a null person, so this
        /// factory never returns null.
        /// </summary>
        private static IConverter GetPersonConverter([CanBeNull] PersonInstrumentsDocumentData data)
        {
            if (data == null)
                return new ContactConverter((ts_DataPerson) null);
            return new ContactConverter(data.Person);
        }

        public InstrumentResourceObjectDocumentConverter([CanBeNull] PersonInstrumentsDocumentData data)
            : base(data)
        {
        }

        public InstrumentResourceObjectDocumentConverter([CanBeNull] IList<PersonInstrumentsDocumentData> data)
            : base(data)
        {
        }

        public InstrumentResourceObjectDocumentConverter([CanBeNull] IEnumerable<PersonInstrumentsDocumentData> data)
            : base(data)
        {
        }

        /// <summary>
        /// Same null handling as the person factory: a null document gives a converter over null
        /// document data.
        /// </summary>
        [NotNull]
        private static IConverter GetCommonDocumentConverter([CanBeNull] PersonInstrumentsDocumentData data)
        {
            if (data == null)
                return new CommonDocumentDataConverter(null);
            return new CommonDocumentDataConverter(data.DocumentData);
        }

        public override string FieldNamePrefix
        {
            get { return "insurancedocument."; }
        }

        public override Dictionary<string, IConverterField> Fields
        {
            get { return FieldsDictionary; }
        }

        public override Dictionary<string, Func<PersonInstrumentsDocumentData, IConverter>> SubConverter
        {
            get { return SubConverterDictionary; }
        }
    }
}
