/*
 * Top-level converter for a time-account month report under the "WorkingTimeReport." prefix, with
 * no fields of its own. Its only content is the "Contracts" child. That child hands the current
 * item's per-contract entries to TimeAccountMonthContractConverter.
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
    public class TimeAccountMonthReportConverter : ConverterBase<TimeAccountMonthReportData>
    {
        private static readonly Dictionary<string, IConverterField> FieldsDic = new IConverterField[]
        {
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            return new Dictionary<string, Func<IConverter>>
            {
                { "Contracts", GetContractsConverter }
            };
        }

        /// <summary>
        /// With no current item, null is cast so that the single-item constructor is chosen. A bare
        /// null would be ambiguous among the three constructor overloads.
        /// </summary>
        private IConverter GetContractsConverter()
        {
            return CurrentItem == null ? new TimeAccountMonthContractConverter((TimeAccountMonthContractConverterData)null) : new TimeAccountMonthContractConverter(CurrentItem.ConverterDataList);
        }

        public TimeAccountMonthReportConverter([CanBeNull] TimeAccountMonthReportData data) : base(data)
        {
        }

        public TimeAccountMonthReportConverter([CanBeNull] IList<TimeAccountMonthReportData> data) : base(data)
        {
        }

        public TimeAccountMonthReportConverter([CanBeNull] IEnumerable<TimeAccountMonthReportData> data) : base(data)
        {
        }

        public override string FieldNamePrefix => "WorkingTimeReport.";

        public override Dictionary<string, IConverterField> Fields => FieldsDic;
    }
}
