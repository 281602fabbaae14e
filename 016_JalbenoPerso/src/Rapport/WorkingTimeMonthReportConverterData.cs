using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>One row of the working time report's mail merge: a contract's sums of one row kind, with its forward.</summary>
    public class WorkingTimeMonthReportConverterData
    {
        public WorkingTimeMonthReportConverterData(SumTypeAccount sumTypeAccount, Zeitraum period, ts_DataContract contract, List<ts_DataTimeAccountMonthValue> forwards, MonatsSummen monthSums)
        {
            SumTypeAccount = sumTypeAccount;
            Period = period;
            Contract = contract;
            Forward = forwards?.Where(n => n.ContractId == contract.ContractId).Sum(n => n.DataValue) ?? 0;
            MonthSums = monthSums.Months.Select(m => new PeriodValueAndCorrection { Period = m.GetPeriod(false), ValueAndCorrection = monthSums.Get(contract, m) }).ToList();
        }

        public SumTypeAccount SumTypeAccount { get; }
        public Zeitraum Period { get; }
        public ts_DataContract Contract { get; }
        public double Forward { get; }
        public IList<PeriodValueAndCorrection> MonthSums { get; }
        /// <summary>The forward with the sums of all columns.</summary>
        public double Total => Forward + MonthSums.Sum(n => n.ValueAndCorrection.Total);
    }
}
