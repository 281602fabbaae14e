using System.Collections.Generic;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>The sums of the working time report: a value and its correction for each contract and column.</summary>
    public class MonatsSummen
    {
        private readonly Dictionary<(int contractId, IWorkingTimeMonthSumPeriod period), ValueAndCorrection> m_values = new Dictionary<(int, IWorkingTimeMonthSumPeriod), ValueAndCorrection>();

        public MonatsSummen(IList<IWorkingTimeMonthSumPeriod> months)
        {
            Months = months;
        }

        /// <summary>The columns, in order.</summary>
        public IList<IWorkingTimeMonthSumPeriod> Months { get; }

        /// <summary>The contract's sum of the column; 0 when it has none.</summary>
        public ValueAndCorrection Get(ts_DataContract contract, IWorkingTimeMonthSumPeriod period)
            => m_values.TryGetValue((contract.ContractId, period), out var value) ? value : new ValueAndCorrection();

        internal void Set(ts_DataContract contract, IWorkingTimeMonthSumPeriod period, ValueAndCorrection value) => m_values[(contract.ContractId, period)] = value;
    }
}
