/*
 * Exposes shift activity report data to the field-converter framework under the "report." prefix.
 * The class defines no fields of its own. Field names are routed by prefix to sub-converters for
 * contract, document and period, and the "workshifts" child converter yields the current item's
 * shifts. Both lookup tables are static, built once and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Perso.Report
{
    public class ShiftActivityReportConverter : ConverterBase<ShiftActivityReportData>
    {
        private static Dictionary<string, IConverterField> FieldsLookup;

        private static Dictionary<string, Func<ShiftActivityReportData, IConverter>> SubConverterLookup;
        static ShiftActivityReportConverter()
        {
            // An empty field array produces an empty case-insensitive dictionary, so every report
            // value has to come through a sub-converter or the child converter.
            FieldsLookup = new IConverterField[0].ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
            // The keys include the trailing dot, and the dictionary compares them ignoring case.
            SubConverterLookup = new Dictionary<string, Func<ShiftActivityReportData, IConverter>>(StringComparer.OrdinalIgnoreCase)
                {
                    {"contract.", GetContractConverter},
                    {"document.", GetDocumentConverter},
                    {"period.", GetPeriodConverter }
                };
        }

        private static IConverter GetPeriodConverter(ShiftActivityReportData data)
        {
            // A null item still gets a converter, built over a default period rather than null.
            return data == null ? new PeriodConverter(default(Framework.Tools.Zeitraum)) : new PeriodConverter(data.Period);
        }

        private static IConverter GetDocumentConverter(ShiftActivityReportData data)
        {
            // The item's content is never read here: non-null data gets a fresh, empty
            // CommonDocumentData, and null data gets a null document.
            return data == null ? new CommonDocumentDataConverter((CommonDocumentData)null) : new CommonDocumentDataConverter(new CommonDocumentData());
        }

        private static IConverter GetContractConverter(ShiftActivityReportData data)
        {
            // Null data yields a contract converter holding null. An item whose contract is null,
            // compared through the ts_DataClass type, yields an EmptyConverter instead.
            if (data == null)
            {
                return new ContractConverter((ts_DataContract)null);
            }
            if ((DataClasses.ts_DataClass)data.Contract == null)
            {
                return new EmptyConverter();
            }
            return new ContractConverter(data.Contract);
        }

        public ShiftActivityReportConverter(ShiftActivityReportData data) : base (data)
        {
        }

        public ShiftActivityReportConverter([CanBeNull] IList<ShiftActivityReportData> data) : base (data)
        {
        }

        public ShiftActivityReportConverter([CanBeNull] IEnumerable<ShiftActivityReportData> data) : base(data)
        {
        }

        public override string FieldNamePrefix => "report.";
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
        public override Dictionary<string, Func<ShiftActivityReportData, IConverter>> SubConverter => SubConverterLookup;
        /// <summary>
        /// A new dictionary is built on each call. The lambda reads CurrentItem when it is invoked,
        /// not when the dictionary is built, so it follows whichever item is current at that
        /// moment.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"workshifts", () => GetWorkShiftsConverter(CurrentItem)}
            };
        }

        /// <summary>
        /// A null item wraps a null WorkShiftData. Otherwise the item's whole list of work shifts
        /// goes to a single converter.
        /// </summary>
        private IConverter GetWorkShiftsConverter(ShiftActivityReportData currentItem)
        {
            if (currentItem == null)
            {
                return new WorkShiftDataConverter((WorkShiftData)null);
            }

            return new WorkShiftDataConverter(currentItem.WorkShifts);
        }
    }
}
