/*
 * Loads the daily overtime settings of a time account from the contract type's parameters and
 * provides per-day helpers for the rest of the class. GetFromMinutes yields the minute threshold
 * from which a day counts, either fixed or taken from the day's regular working time.
 * GetMinutesOffset picks an offset from the first rule whose account is booked on that day.
 * GetAdditionalMonthValue reports the occurrence counter m_occurCounter as the monthly extra
 * value. The forward counter starts from the value the caller passes in.
 */
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportFormelOvertimeBonus : RapportFormeln
    {
        private readonly DailyOvertimeSettings m_settings;
        private readonly bool m_numberOfDays;

        private int m_occurCounterForward;
        private int m_occurCounter;

        public RapportFormelOvertimeBonus(ts_DataTimeAccount account, Zeitraum period, Zeitraum exactAccountingPeriod, Zeitraum visiblePeriod, DataClasses.Personal.ts_DataContract contract, IDataDienstplanEintrag[] daten, bool numberOfDays = false, int forwardOccurCounter = 0)
            : base(account, period, exactAccountingPeriod, contract, daten)
        {
            // The cast throws if the stored settings are of another type; a null result passes
            // through as null.
            m_settings = (DailyOvertimeSettings)m_contract.ContractType.PersoParameter.GetTimeAccountTarifSettings(account);
            m_numberOfDays = numberOfDays;
            m_occurCounterForward = forwardOccurCounter;
        }

        public override double GetAdditionalMonthValue()
        {
            return m_occurCounter;
        }

        private static int GetFromMinutes(IDataDienstplanEintrag dpe, DailyOvertimeSettings settings)
        {
            if (settings.FromMinutesMode == FromMinutesMode.Dynamic)
            {
                // A stored regular working time of zero is treated as not yet set, so the value is
                // computed from the contract's working minutes for that date.
                if (dpe.RegularWorkingTimeMinutes == 0)
                {
                    return dpe.GetRegularWorkingTime(dpe.Contract.WorkingMinutesByDate(dpe.Date, true), null);
                }

                return dpe.RegularWorkingTimeMinutes;
            }
            return settings.FromMinutes;
        }

        private static int GetMinutesOffset(IDataDienstplanEintrag e, DailyOvertimeSettings settings)
        {
            if (settings.MinuteOffsetRules == null || settings.MinuteOffsetRules.Count == 0)
            {
                return 0;
            }

            // Rules are checked in list order and the first match wins; with rules A (offset 30)
            // and B (offset 15) and both accounts booked on the day, the result is 30.
            foreach (var rule in settings.MinuteOffsetRules)
            {
                var account = DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(rule.TimeAccountId);

                if (account != null && e.ContainsTimeAccount(account, true))
                {
                    // With OnlyIfSingleAccount set, every work shift of the day must belong to the
                    // rule's account; a mixed day skips this rule and the loop moves on to the
                    // next one.
                    if (!rule.OnlyIfSingleAccount || !e.GetWorkShifts().Any(s => s.TimeAccount != account))
                    {
                        return rule.Offset;
                    }
                }
            }

            return 0;
        }
    }
}
