using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportForwards
    {
        private RapportForwards(IDictionary<ts_DataDepartment, DienstplanSummenListe> forward, IDictionary<ts_DataTimeAccount, IDictionary<ts_DataContract, object>> calculationInfoForwards)
        {
            m_forward = forward;
            m_calculationInfoForwards = calculationInfoForwards;
        }

        /// <summary>
        /// The forwards into the month of the accounts the reports' columns show: each contract's balances up to the
        /// end of the month before, summed per department of the contracts (their department in the month). With
        /// calculation info, the values the formulas carry (worktime forwards, quarterly sums) are loaded too.
        /// </summary>
        public static RapportForwards GetRepportForwards(IList<ts_DataContract> contracts, IList<ts_DataRapport> rapports, YearMonth month, bool withCalculationInfo)
            => Create(contracts, GetAccounts(GetRapportsColWithForward(rapports), rapports), month, withCalculationInfo);

        /// <summary>The forwards into the month of the account of one column (and the account it books into).</summary>
        public static RapportForwards GetRapportForwards(IList<ts_DataContract> contracts, IFormulaOutputSettings column, YearMonth month, bool withCalculationInfo)
            => Create(contracts, new[] { column.TimeAccount, column.InAccount }.Where(n => n != null).Distinct().ToList(), month, withCalculationInfo);

        private static RapportForwards Create(IList<ts_DataContract> contracts, IList<ts_DataTimeAccount> accounts, YearMonth month, bool withCalculationInfo)
        {
            var until = month.FirstDay.AddDays(-1);
            var forward = new Dictionary<ts_DataDepartment, DienstplanSummenListe>();
            foreach (var group in contracts.GroupBy(n => n.GetContractDepartment(month.GetZeitraum())?.WorkArea?.Department).Where(n => n.Key != null))
            {
                forward.Add(group.Key, new DienstplanSummenListe(group.Key, group.ToList(), accounts, until));
            }

            var calculationInfo = withCalculationInfo
                ? CalculatingInfoForwards(contracts, new PeriodMonth(month, month), accounts)
                : new Dictionary<ts_DataTimeAccount, IDictionary<ts_DataContract, object>>();
            return new RapportForwards(forward, calculationInfo);
        }

        public object GetCalculationInfoForwards(ts_DataContractDepartment contract, ts_DataTimeAccount account)
            => account != null && m_calculationInfoForwards.TryGetValue(account, out var values) && values.TryGetValue(contract.Contract, out var value) ? value : null;

        /// <summary>The contract's balance of the account up to the month; 0 when its department or the account was not summed.</summary>
        public double GetForward(ts_DataContractDepartment contract, ts_DataTimeAccount account)
        {
            var department = contract?.WorkArea?.Department;
            if (account == null || department == null || !m_forward.TryGetValue(department, out var sums))
            {
                return 0;
            }

            return sums.GetSum(contract.Contract, account).Sum;
        }
    }
}
