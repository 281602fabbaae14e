using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportFormelExtraTimeByRules
    {
        /// <summary>
        /// Takes the column's values out of the calculation matrix: each entry's value under the column's code is the
        /// day's value; those inside the accounting period make the month sum.
        /// </summary>
        private void FillRapport(Matrixplan<IDataDienstplanEintrag, string, double> calculationMatrix)
        {
            var code = m_reportColumnSettings.Code;
            if (!calculationMatrix.ContainsColumn(code))
            {
                return;
            }

            for (var i = 0; i < m_daten.Length; i++)
            {
                var entry = m_daten[i];
                if (entry == null || !calculationMatrix.ContainsRow(entry) || !calculationMatrix.TryGetData(entry, code, out var value) || value == 0)
                {
                    continue;
                }

                m_ZulageProTag[i] = new RapportEntry(value, entry.Date, m_zeitkonto.IsMinute);
                if (m_AbrZeitraum.ContainsDate(entry.Date))
                {
                    m_ZulageMoSumme.AddCostUnitValues(m_ZulageProTag[i]);
                }
            }
        }
    }
}
