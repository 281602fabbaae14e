using System.Collections.Generic;
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Print
{
    public partial class AbsencesAccountsReportBuilder
    {
        /// <summary>
        /// The accounts' values of the department's contracts into the result: summed accounts (kind SUM) as their
        /// balance up to the period's end, the others as what the period books on them.
        /// </summary>
        private static void LoadTimeAccountData(Zeitraum period, IList<ts_DataTimeAccount> accounts, ts_DataTimeAccount.eFormula kind, ts_DataDepartment department,
            IList<ts_DataContract> contracts, Dictionary<ts_DataContract, Dictionary<ts_DataTimeAccount, double>> result)
        {
            if (accounts.Count == 0)
            {
                return;
            }

            var sums = kind == ts_DataTimeAccount.eFormula.SUM
                ? new DienstplanSummenListe(department, contracts, accounts, period.End)
                : new DienstplanSummenListe(department, contracts, accounts, period);
            foreach (var contract in contracts)
            {
                if (!result.TryGetValue(contract, out var values))
                {
                    result[contract] = values = new Dictionary<ts_DataTimeAccount, double>();
                }

                foreach (var account in accounts)
                {
                    values[account] = sums.GetSum(contract, account).Sum;
                }
            }
        }
    }
}
