using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Perso.TimeAccountSettings.FormulaRules;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Print;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportMatrix
    {
        /// <summary>
        /// The report of one contract over the period (entries: one roster day or null a day of the period, from its
        /// start; planEntries the same for the debit plan). Every column's formula is computed at once over the
        /// accounting month (the visible period when no month is given); the columns' stored month values of that month
        /// and the forwards into it come with the column.
        /// </summary>
        public RapportMatrix(Zeitraum period, Zeitraum visiblePeriod, YearMonth abrYearMonth, ts_DataContract contract, ts_DataContractDepartment contractDepartment,
            ts_DataRapportColumn[] spalten, IDataDienstplanEintrag[] entries, IDataDienstplanEintrag[] planEntries, IList<ts_DataTimeAccountMonthValue> monthValues,
            IRapportForwards? forwards, RapportPrintSettings rapportPrintSettings, IDictionary<ts_DataTimeAccount, List<IFeeItem>> artisticFeeItems,
            IFormulaInformationRepository formulaInformationRepository, IShiftService shiftService, IActivityDepartmentInformationService activityDepartmentInformationService)
        {
            m_period = period;
            VisiblePeriod = visiblePeriod;
            m_abrYearMonth = abrYearMonth;
            m_contract = contract;
            m_contractDepartment = contractDepartment;
            m_spalten = spalten;
            m_daysCount = period.NumDays;
            m_alleEintrag = entries ?? new IDataDienstplanEintrag[m_daysCount];
            m_alleEintragPlan = planEntries ?? new IDataDienstplanEintrag[m_daysCount];
            m_forwards = forwards;
            m_rapportPrintSettings = rapportPrintSettings;
            m_artisticFeeItems = artisticFeeItems ?? new Dictionary<ts_DataTimeAccount, List<IFeeItem>>();
            m_formulaInformationRepository = formulaInformationRepository;
            m_shiftService = shiftService;
            m_activityDepartmentInformationService = activityDepartmentInformationService;

            var cols = spalten.Length;
            m_bonus = new RapportEntry[m_daysCount, cols];
            m_zulagenWo = new double[period.GetOverlapWeeks(), cols];
            m_zulageMoSumme = new RapportEntry[cols];
            m_accountingPeriod = new Zeitraum[cols];
            m_bonusMonthSumFromOtherAccounts = new double[cols];
            m_forward = new double[cols];
            m_payOutAfterFactorValues = new double?[cols];
            m_payOutBeforeFactorValues = new double?[cols];
            m_transferValue = new double?[cols];
            m_yearPayoutValues = new double?[cols];
            m_timeAccountUsagePayOutValues = new ts_DataTimeAccountUsage[cols];
            m_timeAccountUsageOutputValues = new ts_DataTimeAccountUsage[cols];
            m_forwardBonusSums = new double[cols];
            m_additionalMonthValue = new double[cols];
            m_konto = new IList<ts_DataTimeAccountMonthValue>[cols];

            HasNumberCol = spalten.Any(n => n.NumberOfDays);
            HasFaktorCol = spalten.Any(n => n.Factor != 1);
            HasDifferentAccountCol = spalten.Any(n => n.InAccount != n.TimeAccount);
            HasOutputCol = spalten.Any(n => n.OutputColumnSettings.OutputValuesFrom.HasValue || n.OutputColumnSettings.OutputValuesUntil.HasValue);

            for (var col = 0; col < cols; col++)
            {
                var accountId = spalten[col].EffectivTimeAccount?.TimeAccountId;
                m_konto[col] = monthValues?.Where(n => n.TimeAccountId == accountId && (abrYearMonth.IsEmpty || n.YearMonth == abrYearMonth)).ToList();
                m_forward[col] = forwards?.GetForward(contractDepartment, spalten[col]) ?? 0;
                m_forwardBonusSums[col] = m_forward[col];
            }

            ComputeColumns();
        }

        /// <summary>Runs every column's formula and takes its day, week and month results; then folds hidden source columns into their targets.</summary>
        private void ComputeColumns()
        {
            var forwardKeys = new Dictionary<string, int>();
            for (var col = 0; col < m_spalten.Length; col++)
            {
                if (m_spalten[col].FormulaSettingsObject is ExtraTimeByRulesReportColumnSettings settings && settings.Code != null && !forwardKeys.ContainsKey(settings.Code))
                {
                    forwardKeys.Add(settings.Code, col);
                }
            }

            var dataCache = new Dictionary<string, object>();
            for (var col = 0; col < m_spalten.Length; col++)
            {
                var account = m_spalten[col].TimeAccount;
                if (account == null)
                {
                    m_zulageMoSumme[col] = new RapportEntry(0, VisiblePeriod, false);
                    m_accountingPeriod[col] = VisiblePeriod;
                    continue;
                }

                var accountingPeriod = m_abrYearMonth.IsEmpty ? VisiblePeriod : m_abrYearMonth.GetZeitraum(account.IsMonthWeekPeriod);
                m_artisticFeeItems.TryGetValue(account, out var feeItems);
                var formula = GetRapportFormel(m_period, accountingPeriod, m_contract, m_contractDepartment, VisiblePeriod, m_alleEintrag, m_alleEintragPlan,
                    m_spalten, m_forward[col], m_forwards, m_forwardBonusSums, account, col, forwardKeys, m_formulaInformationRepository, m_shiftService,
                    m_activityDepartmentInformationService, feeItems);
                formula.ComputeZulagen(dataCache);

                var days = formula.GetZulageProTag();
                for (var day = 0; day < m_daysCount && day < days.Length; day++)
                {
                    m_bonus[day, col] = days[day];
                }

                var weeks = formula.GetZulageProWoche();
                for (var week = 0; week < m_zulagenWo.GetLength(0) && week < weeks.Length; week++)
                {
                    m_zulagenWo[week, col] = weeks[week];
                }

                m_zulageMoSumme[col] = formula.GetZulageSum();
                m_accountingPeriod[col] = formula.GetAccountingPeriod();
                m_additionalMonthValue[col] = formula.GetAdditionalMonthValue();
            }

            UpdateRapportEntriesFromDifferentNotVisibleAccounts();
        }

        /// <summary>The date of the day index (days counted from the period start).</summary>
        public System.DateTime GetDayByIndex(int index) => m_period.Start.Date.AddDays(index);

        /// <summary>The regular minutes of the roster days and the count of days without a roster entry, inside the visible period.</summary>
        private void CalculateWorkingTime()
        {
            m_totalRegularWorkingTimeMinutes = 0;
            m_noPlaningDays = 0;
            for (var i = 0; i < m_daysCount; i++)
            {
                if (!VisiblePeriod.ContainsDate(GetDayByIndex(i), false))
                {
                    continue;
                }

                if (m_alleEintrag[i] == null)
                {
                    m_noPlaningDays++;
                }
                else
                {
                    m_totalRegularWorkingTimeMinutes += m_alleEintrag[i].RegularWorkingTimeMinutes;
                }
            }

            m_initSum = true;
        }

        /// <summary>
        /// What a transfer rule moves out of the column: the value above its threshold (scaled by the contract's working
        /// percent unless the rule ignores it); nothing without a threshold or below it.
        /// </summary>
        private double? CalculateTransferValue(double columnValue, PayOutRule rule, int col)
        {
            var threshold = GetContractTransferThreshold(rule, m_contract, m_abrYearMonth, col);
            if (!threshold.HasValue || columnValue <= threshold.Value)
            {
                return 0;
            }

            return System.Math.Round(columnValue - threshold.Value, 2, System.MidpointRounding.AwayFromZero);
        }
    }
}
