/*
 * Turns each WorkingTimeMonthReportConverterData into merge fields: the row name, plus the forward
 * and total formatted "N2". The current item's column sums go to a
 * PeriodValueAndCorrectionConverter under "Months", so one row lists all its columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>
    /// The fields of a row of the working time report ("timeaccount."): its name, forward and total, with the
    /// columns' sums as the child "Months".
    /// </summary>
    public class WorkingTimeMonthReportTimeAccountConverter : ConverterBase<WorkingTimeMonthReportConverterData>
    {
        /// <summary>
        /// Built once and shared by all instances, with names matched case-insensitively. Name is
        /// null when the row has no SumTypeAccount.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsDic = new IConverterField[]
        {
            new DynamicConverterField<WorkingTimeMonthReportConverterData>("Name", "Name", (d, s) => d.SumTypeAccount?.Name),
            new DynamicNumberConverterField<WorkingTimeMonthReportConverterData>("Forward", d => d.Forward, "N2"),
            new DynamicNumberConverterField<WorkingTimeMonthReportConverterData>("Total", d => d.Total, "N2"),
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        public WorkingTimeMonthReportTimeAccountConverter([CanBeNull] IList<WorkingTimeMonthReportConverterData> data) : base(data)
        {
        }

        public WorkingTimeMonthReportTimeAccountConverter([CanBeNull] IEnumerable<WorkingTimeMonthReportConverterData> data) : base(data)
        {
        }

        public override string FieldNamePrefix => "timeaccount.";

        public override Dictionary<string, IConverterField> Fields => FieldsDic;

        /// <summary>
        /// Builds a new child for each call from the current item's MonthSums, and passes null when
        /// there is no current item.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
            => new Dictionary<string, Func<IConverter>> { { "Months", () => new PeriodValueAndCorrectionConverter(CurrentItem?.MonthSums) } };
    }
}
