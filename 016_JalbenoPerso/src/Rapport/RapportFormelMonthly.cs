/*
 * Computes the monthly overtime sum, in minutes, for accounts using the monthly, quarterly or
 * quarter-month formula. ComputeZulagen chooses the calculation by the account's formula and
 * stores the result in m_ZulageMoSumme. The month comes from the start of the exact accounting
 * period. Monthly overtime is the working minutes of that month above a threshold. Quarterly
 * overtime uses the carried-forward quarter totals and is produced only in the last month of a
 * quarter. The quarter-month variant uses the settings of the first quarterly account among all
 * accounts and subtracts the minutes already paid monthly.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public class RapportFormelMonthly : RapportFormeln
    {
        /// <summary>
        /// Only a QuertalyForwards instance is used; any other type is treated like null.
        /// </summary>
        [CanBeNull]
        private readonly object m_forwards;

        private readonly IEnumerable<ts_DataTimeAccount> m_allTimeAccount;

        private readonly YearMonth m_month;

        public RapportFormelMonthly(ts_DataTimeAccount zeittkonto, Zeitraum period, Zeitraum exactAccountingPeriod, [NotNull] ts_DataContract contract, [NotNull] IDataDienstplanEintrag[] daten, [CanBeNull] object forwards, IEnumerable<ts_DataTimeAccount> allTimeAccount)
            : base(zeittkonto, period, exactAccountingPeriod, contract, daten)
        {
            m_forwards = forwards;
            m_allTimeAccount = allTimeAccount;
            m_month = new YearMonth(exactAccountingPeriod.Start);
        }

        private int CalculateMonth([CanBeNull] MonthlyOvertimeSettings mos)
        {
            int sum = 0;
            if (mos == null)
            {
                return 0;
            }

            // With WithoutLastMonthOfQuarter set, the last month of a quarter yields 0.
            if (mos.WithoutLastMonthOfQuarter)
            {
                if (m_month.IsEndOfQuartal)
                {
                    return 0;
                }
            }

            // IsMonthWeekPeriod decides whether the month is taken as calendar days or by weeks.
            Zeitraum monthPeriod = m_month.GetZeitraum(m_zeitkonto.IsMonthWeekPeriod);
            // The loop runs over the per-day result array and reads m_daten at the same index, so
            // m_daten must be at least that long. Null days and days outside the month are
            // skipped.
            for (int i = 0; i < m_ZulageProTag.Length; i++)
            {
                if (m_daten[i] != null && monthPeriod.ContainsDate(m_daten[i].Date))
                {
                    if (mos.OnlyPrensentTime)
                    {
                        sum += m_daten[i].WorkingMinutes;
                    }
                    else
                    {
                        sum += m_daten[i].TotalWorkingMinutes;
                    }
                }
            }

            // Only the excess counts: 10,000 minutes against FromMinutes 9,600 gives 400, and
            // anything at or below the threshold gives 0.
            if (sum - mos.FromMinutes > 0)
            {
                return sum - mos.FromMinutes;
            }

            return 0;
        }

        private int CalculateQuarter([CanBeNull] QuarterlyOvertimeSettings qos)
        {
            if (qos == null)
            {
                return 0;
            }

            if (m_month.IsEndOfQuartal == false)
            {
                return 0;
            }

            QuertalyForwards forwards = m_forwards as QuertalyForwards;
            if (forwards == null)
            {
                return 0;
            }

            // Example: a quarter of 30,000 minutes with FromMinutes 28,000 and 1,500 minutes
            // already paid monthly gives 500 when SubstractMonthlyHours is set. Without it the
            // result is 2,000. A negative result is clamped to 0.
            int sum = forwards.QuartalWorkingMinutes - qos.FromMinutes;
            if (qos.SubstractMonthlyHours)
            {
                sum -= forwards.MonthlyPaidOutMinutes;
            }

            if (sum <= 0)
            {
                return 0;
            }

            return sum;
        }

 /// <summary>
 /// A null qos is not rejected here: CalculateQuarter then returns 0, and the result is minus
 /// MonthlyPaidOutMinutes.
 /// </summary>
 private int CalculateQuarterMonth([CanBeNull] QuarterlyOvertimeSettings qos)
{
if (m_month.IsEndOfQuartal == false)
{
    return 0;
}

QuertalyForwards forwards = m_forwards as QuertalyForwards;
if (forwards == null)
{
    return 0;
}


// Quarterly overtime less what was already paid monthly, unless the quarterly settings already
// subtract it; this result can be negative.
return CalculateQuarter(qos) - (qos != null && qos.SubstractMonthlyHours ? 0 : forwards.MonthlyPaidOutMinutes);
}

        public override void ComputeZulagen(Dictionary<string, object> dataCache)
        {
            // A default month clears the sum and skips every formula.
            if (m_month == default(YearMonth))
            {
                m_ZulageMoSumme.ClearValue();
                return;
            }

            // Accounts with any other formula keep m_ZulageMoSumme as it was.
            if (m_zeitkonto.Formula == DefinedFormelTyp.U2_Monthly)
            {
                var settings = m_zeitkonto.GetTimeAccountTarifSettings<MonthlyOvertimeSettings>(m_contract);
                m_ZulageMoSumme = new RapportEntry(CalculateMonth(settings), m_AbrZeitraum, m_zeitkonto.IsMinute);
            }
            else if (m_zeitkonto.Formula == DefinedFormelTyp.U2_Quarterly)
            {
                var settings = m_zeitkonto.GetTimeAccountTarifSettings<QuarterlyOvertimeSettings>(m_contract);
                m_ZulageMoSumme = new RapportEntry(CalculateQuarter(settings), m_AbrZeitraum, m_zeitkonto.IsMinute);
            }
else if (m_zeitkonto.Formula == DefinedFormelTyp.U2_QuarterlyMonth)
{
    QuarterlyOvertimeSettings quarterlyOvertimeSettings = null;

    // The settings come from the first non-null quarterly account in m_allTimeAccount, not from
    // this account. If there is none, null settings are passed on.
    ts_DataTimeAccount quarterlyTimeAccount = m_allTimeAccount.FirstOrDefault(n => n != null && n.Formula == DefinedFormelTyp.U2_Quarterly);

    if (quarterlyTimeAccount != null)
    {
        quarterlyOvertimeSettings = quarterlyTimeAccount.GetTimeAccountTarifSettings<QuarterlyOvertimeSettings>(m_contract);
    }

    m_ZulageMoSumme = new RapportEntry(CalculateQuarterMonth(quarterlyOvertimeSettings), m_AbrZeitraum, m_zeitkonto.IsMinute);
}

        }
    }
}
