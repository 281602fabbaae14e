/*
 * Pairs one contract with its list of monthly working-time report data.
 * TimeAccountMonthContractConverter reads Contract for "contract." fields and Data for the period
 * and the month sums.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.Rapport
{
    public class TimeAccountMonthContractConverterData
    {
        public TimeAccountMonthContractConverterData(ts_DataContract contract,
            List<WorkingTimeMonthReportConverterData> converterDataList)
        {
            Contract = contract;
            Data = converterDataList;
        }

        public ts_DataContract Contract { get; }

        public IEnumerable<WorkingTimeMonthReportConverterData> Data { get; }
    }
}
