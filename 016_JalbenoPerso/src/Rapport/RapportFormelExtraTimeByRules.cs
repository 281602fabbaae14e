/*
 * Computes extra-time report values for one time account by running the contract's configured
 * formula rules over the duty entries of the accounting period. The constructor reads the tariff
 * settings for the account from the contract's parameter and stores the planned entries and the
 * carried-forward bonus sums per output code. ComputeZulagen extends the accounting period to
 * month end, builds or reuses a calculation matrix with one row per duty entry and one column per
 * output code, and passes it to FillRapport. CreateMatrix pairs each actual entry with the planned
 * entry of the same date and lets every rule calculate on the shared matrix, in list order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Perso.TimeAccountSettings.FormulaRules;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Matrix;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportFormelExtraTimeByRules : RapportFormeln
    {
        private readonly ExtraTimeByRulesReportColumnSettings m_reportColumnSettings;
        private readonly ExtraTimeByRuleSetting m_extraTimeByRuleSetting;
        private readonly IDataDienstplanEintrag[] m_planEntries;
        private double[] m_forwardBonusSum;
        private Dictionary<string,int> m_forwardKeys;

        public RapportFormelExtraTimeByRules([NotNull] ts_DataTimeAccount zeitkonto, Zeitraum period, Zeitraum exactAccountingPeriod, [NotNull] ts_DataContract contract, [NotNull] IDataDienstplanEintrag[] daten, IDataDienstplanEintrag[] sollDaten, object reportColumnSettings, double[] forwardBonusSum, Dictionary<string,int> forwardkeys)
            : base(zeitkonto, period, exactAccountingPeriod, contract, daten)
        {
            // The "as" cast leaves the field null when the settings object is missing or of
            // another type; ComputeZulagen then returns at once through the ?. check.
            m_reportColumnSettings = reportColumnSettings as ExtraTimeByRulesReportColumnSettings;
            // A direct cast, so it throws InvalidCastException when this account's tariff settings
            // are not an ExtraTimeByRuleSetting.
            m_extraTimeByRuleSetting = (ExtraTimeByRuleSetting)contract.ContractType.PersoParameter.GetTimeAccountTarifSettings(zeitkonto);
            m_planEntries = sollDaten;
            m_forwardBonusSum = forwardBonusSum;
            m_forwardKeys = forwardkeys;
        }

        public override Zeitraum GetAccountingPeriod()
        {
            return this.AccountingPeriod;
        }

        public override void ComputeZulagen(Dictionary<string, object> dataCache)
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();
            if (string.IsNullOrEmpty(m_reportColumnSettings?.Code))
            {
                return;
            }
            // The period is widened before the matrix is built, so rows and rule calculations
            // cover the whole month. For example, a period ending 20 April now ends 30 April, and
            // AccountingPeriod returns the widened value to callers.
            m_AbrZeitraum = m_AbrZeitraum.ExtendTo(m_AbrZeitraum.End.GetLastDayInMonth());
            // The key depends only on the runtime type name. Every instance of this class that
            // shares one dataCache reuses the first matrix stored, whatever its account or period.
            string cacheKey = GetType().Name + "_CalculationMatrix";
            Matrixplan<IDataDienstplanEintrag, string, double> calculationMatrix;
            if (dataCache.TryGetValue(cacheKey, out object value))
            {
                calculationMatrix = (Matrixplan<IDataDienstplanEintrag, string, double>)value;
            }
            else
            {
                string[] colKeys = GetColKeys(m_extraTimeByRuleSetting.Rules);
                // When there are no duty entries, nothing is cached and FillRapport is not called,
                // so a later call builds the matrix again.
                if (colKeys.Length == 0 || m_daten.Length == 0)
                {
                    return;
                }

                calculationMatrix = CreateMatrix(colKeys);
                dataCache[cacheKey] = calculationMatrix;
            }
            FillRapport(calculationMatrix);
            watch.Stop();
        }

        private Matrixplan<IDataDienstplanEintrag, string, double> CreateMatrix(string[] colKeys)
        {
            // Rows are the non-null entries dated inside the widened period, in m_daten order.
            List<IDataDienstplanEintrag> entries = m_daten.Where(i => i != null && m_AbrZeitraum.ContainsDate(i.Date)).ToList();
            Matrixplan<IDataDienstplanEintrag, string, double> calculationMatrix = new Matrixplan<IDataDienstplanEintrag, string, double>(entries, colKeys);

            // Each tuple holds the actual entry, the first planned entry with the same date (null
            // if none) and a DistributableDutyEntry built from the entry and the settings.
            var calculationEntries = entries.Where(e => e != null).Select(dataDienstplanEintrag => new Tuple<IDataDienstplanEintrag,IDataDienstplanEintrag, DistributableDutyEntry>(dataDienstplanEintrag, m_planEntries.FirstOrDefault(d => d?.Date == dataDienstplanEintrag.Date), new DistributableDutyEntry(dataDienstplanEintrag, m_extraTimeByRuleSetting))).ToList();

            foreach (var rule in m_extraTimeByRuleSetting.Rules)
            {
                // A rule whose id the factory does not resolve is skipped.
                var calculationRule = FormulaRuleConfigurationFactory.Instance.CreateFormulaRule(rule.FormulaRuleId);
                if (calculationRule != null)
                {
                    calculationRule.Configure(rule.FormulaRuleConfiguration);
                    // The carried-forward bonus is found by the rule's first output code, which
                    // m_forwardKeys maps to an index in m_forwardBonusSum. With keys {"X":2}, code
                    // "X" reads m_forwardBonusSum[2], and an unknown code gives 0. First() throws
                    // when a rule has no output settings.
                    double monthBonus = m_forwardKeys.ContainsKey(rule.FormulaRuleConfiguration.OutputSettings.First().OutputCode) ? m_forwardBonusSum[m_forwardKeys[rule.FormulaRuleConfiguration.OutputSettings.First().OutputCode]] : 0;
                    calculationRule.Calculate(m_contract, calculationMatrix, calculationEntries, m_extraTimeByRuleSetting.TaxSpan, monthBonus, m_extraTimeByRuleSetting.ExcludedTimeaccounts, m_AbrZeitraum);      
                }
            }

            return calculationMatrix;
        }

        /// <summary>
        /// Keys are built in four groups: distinct output codes, then distinct taxable codes, then
        /// each group again with "_w" appended, and finally NAZ and NAZ_w. Each group is made
        /// distinct separately, so a code used both as an output code and as a taxable code appears
        /// twice. One rule with output "A" and taxable "B" gives [A, B, A_w, B_w, NAZ, NAZ_w].
        /// </summary>
        public static string[] GetColKeys(List<RuleSetting> rules)
        {
            List<string> colKeys = rules.SelectMany(s => s.FormulaRuleConfiguration.OutputSettings.Select(o => o.OutputCode)).Distinct().ToList();
            colKeys.AddRange(rules.SelectMany(s => s.FormulaRuleConfiguration.OutputSettings.Select(o => o.TaxableOutputcode)).Distinct().ToList());
            colKeys.AddRange(rules.SelectMany(s => s.FormulaRuleConfiguration.OutputSettings.Select(o => o.OutputCode + "_w")).Distinct().ToList());
            colKeys.AddRange(rules.SelectMany(s => s.FormulaRuleConfiguration.OutputSettings.Select(o => o.TaxableOutputcode + "_w")).Distinct().ToList());
            colKeys.Add("NAZ");
            colKeys.Add("NAZ_w");
            return colKeys.ToArray();
        }
    }
}
