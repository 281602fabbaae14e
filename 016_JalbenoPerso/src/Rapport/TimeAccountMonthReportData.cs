/*
 * Holds the per-contract entries of one time-account month report, which
 * TimeAccountMonthReportConverter passes to its "Contracts" child converter.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;

namespace Jalbeno.Perso.Rapport
{
    public class TimeAccountMonthReportData
    {
        public TimeAccountMonthReportData(IEnumerable<TimeAccountMonthContractConverterData> converterDataList)
        {
            ConverterDataList = converterDataList;
        }

        public IEnumerable<TimeAccountMonthContractConverterData> ConverterDataList { get; }
    }
}
