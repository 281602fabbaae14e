/*
 * Exposes one contract's time-account month report to field conversion under the "report." prefix.
 * It defines no fields of its own. Values come from sub-converters picked by field prefix (period,
 * contract, document) and from a direct WorkingTimeMonthReportTimeAccountConverter over the month
 * data. A "MonthSums" child converter also covers the current item's months. All lookup tables are
 * static and ignore case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public class TimeAccountMonthContractConverter : ConverterBase<TimeAccountMonthContractConverterData>
    {
        /// <summary>
        /// Empty field table; keys would be field names compared without case.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsDic = new IConverterField[]
        {
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// "period." uses the Period of the first month entry, falling back to
        /// ts_DateTime.BaseDatePeriod when there is no data, list or entry. "document." is built
        /// from a new CommonDocumentData, not from the report data.
        /// </summary>
        private static readonly Dictionary<string, Func<TimeAccountMonthContractConverterData, IConverter>>
            SubconverterDic =
                new Dictionary<string, Func<TimeAccountMonthContractConverterData, IConverter>>(
                    StringComparer.OrdinalIgnoreCase)
                {
                    ["period."] = data => new PeriodConverter(data?.Data?.FirstOrDefault()?.Period ?? ts_DateTime.BaseDatePeriod),
                    ["contract."] = GetContractConverter,
                    ["document."] = data => new CommonDocumentDataConverter(new CommonDocumentData())
                };

        /// <summary>
        /// Built on each call from the current item's months; with no current item the converter
        /// gets null.
        /// </summary>
        private IConverter GetMonthSumsConverter() => new WorkingTimeMonthReportTimeAccountConverter(CurrentItem?.Data.ToList());

        /// <summary>
        /// Applied to the data itself rather than through a field prefix.
        /// </summary>
        private static readonly List<Func<TimeAccountMonthContractConverterData, IConverter>> DirectSubConverterList =
            new List<Func<TimeAccountMonthContractConverterData, IConverter>>()
            {
                data => new WorkingTimeMonthReportTimeAccountConverter(data.Data)
            };

        private static IConverter GetContractConverter(TimeAccountMonthContractConverterData arg)
        {
            return new ContractConverter(arg.Contract);
        }

        [NotNull]
        public override Dictionary<string, IConverterField> Fields => FieldsDic;

        [NotNull]
        public override Dictionary<string, Func<TimeAccountMonthContractConverterData, IConverter>> SubConverter =>
            SubconverterDic;

        protected override List<Func<TimeAccountMonthContractConverterData, IConverter>> DirectSubConverter => DirectSubConverterList;

        public TimeAccountMonthContractConverter([CanBeNull] TimeAccountMonthContractConverterData data) : base(data)
        {
        }

        public TimeAccountMonthContractConverter([CanBeNull] IList<TimeAccountMonthContractConverterData> data) :
            base(data)
        {
        }

        public TimeAccountMonthContractConverter([CanBeNull] IEnumerable<TimeAccountMonthContractConverterData> data) : base(data)
        {
        }
        public override string FieldNamePrefix => "report.";
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            return new Dictionary<string, Func<IConverter>>
            {
                { "MonthSums", GetMonthSumsConverter }
            };
        }
    }
}
