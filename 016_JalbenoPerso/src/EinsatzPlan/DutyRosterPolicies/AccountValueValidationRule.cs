/*
 * Checks one duty roster entry against a configured threshold on a time-account value.
 * ValidateEntry chooses a calculation from the account's formula and turns the entry into a single
 * double. It passes that number to the configuration's PerformComparison. When the comparison
 * holds, it returns false with a warning built from the configured message, priority and colour;
 * otherwise it returns true and no warning. A missing account or entry, an unlisted formula,
 * missing holiday settings or a formula result of an unexpected type all let the entry pass.
 * CloneRule copies the account, configuration and repository references into a new instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;

public partial class AccountValueValidationRule : DutyRosterEntryValidationRuleBase
{

    /// <summary>
    /// Identifier returned by Id.
    /// </summary>
    public const string ValidationRuleId = "Jalbeno.AccountValueValidationRule";

    /// <summary>
    /// Holds the comparison operator, threshold, message, priority and colour used by
    /// ValidateEntry.
    /// </summary>
    private AccountValueValidationRuleConfiguration m_configurationData;
    /// <summary>
    /// Time account whose per-entry value is measured; while null, every entry passes.
    /// </summary>
    private ts_DataTimeAccount m_account;
    /// <summary>
    /// Resolved through Dependency only on first access to Value, which happens only in the
    /// Konstante/Pauschale/FeiertagsberechnungPauschale branch; clones share this Lazy, so
    /// resolution happens at most once across them.
    /// </summary>
    private Lazy<IFormulaInformationRepository> m_formulaInformationRepository = new Lazy<IFormulaInformationRepository>(() => Dependency.Resolve<IFormulaInformationRepository>());

    public override string Id => ValidationRuleId;

    public override string DisplayName => Resources.AccountValueValidationRule_DisplayName;

    public override bool ValidateEntry(ts_DataContractDepartment persoContract, IDataDienstplanEintrag? dutyRosterEntry, IDataDienstplanEintrag? dayBefore, IDataDienstplanEintrag? nextDay, out IDutyRosterEntryWarning? warning)
    {
        if (m_account == null || dutyRosterEntry == null)
        {
            warning = null;
            return true;
        }

        double value;
        // Each supported formula maps to its own daily calculation; any formula not listed reaches
        // default and the entry passes.
        switch (m_account.Formula)
        {
            case ts_DataTimeAccount.eFormula.Zulage_Tagesbasis:
                value = Rapport.RapportFormelZulagenTaeglich.GetTimeBonus(dutyRosterEntry, m_account.GetTimeAccountTarifSettings<TimeAccountSettings.BonusTimeSettings>(persoContract.Contract));
                break;
            case ts_DataTimeAccount.eFormula.SpannezwischenArbeitsbeginUndArbeitsende:
                value = Rapport.RapportFormelZulagenTaeglich.GetTimeBetweenStartEndOfwork(dutyRosterEntry, m_account.GetTimeAccountTarifSettings<TimeAccountSettings.TimeBetweenStartEndOfworkSettings>(persoContract.Contract));

                break;
            case ts_DataTimeAccount.eFormula.Konstante:
            case ts_DataTimeAccount.eFormula.Pauschale:
            case ts_DataTimeAccount.eFormula.FeiertagsberechnungPauschale:
                var info = m_formulaInformationRepository.Value.GetInformation(m_account.Formula);
                // With no formula information the value becomes 0, which is still compared, so an
                // operator such as "less than 1" would raise a warning.
                if (info == null)
                    value = 0;
                else
                {

                    // The settings object comes from the first rapport column of the entry's
                    // contract type bound to this account; if no column matches, null is passed.
                    var result = info.GetValue(dutyRosterEntry, m_account, dutyRosterEntry.Contract.ContractType.Rapport.RapportColumns.FirstOrDefault(r => r.TimeAccount == m_account)?.FormulaSettingsObject);

                    // The formula result type varies, so numeric forms are converted to double and
                    // a cost-unit list is summed (1.5 and 2.0 give 3.5); any other type lets the
                    // entry pass.
                    switch (result)
                    {
                        case double d:
                            value = d;
                            break;
                        case int i:
                            value = i;
                            break;
                        case Rapport.RapportEntry r:
                            value = r.Value;
                            break;
                        case List<Rapport.CostUnitValue> l:
                            value = l.Sum(n => n.Value);
                            break;
                        default:
                            warning = null;
                            return true;
                    }
                }

                break;
            case ts_DataTimeAccount.eFormula.Inkonvenienzen:
                value = Rapport.RapportFormelZulagenTaeglich.GetInkonvenien(dutyRosterEntry, persoContract.Contract.ContractType.PersoParameter);
                break;
            case ts_DataTimeAccount.eFormula.Feiertagsarbeit:
                var feiertagsarbeitTa = m_account.GetTimeAccountTarifSettings<TimeAccountSettings.HolidaySettings>(persoContract.Contract);
                if (feiertagsarbeitTa == null)
                {
                    warning = null;
                    return true;
                }
                value = ((Rapport.RapportFormelZulagenTaeglich.WorkingOnHolydayMinutes(dutyRosterEntry, feiertagsarbeitTa)));
                break;
            case ts_DataTimeAccount.eFormula.AnzahlSchichten:
                // forward is the by-ref carry value the call requires; its value afterwards is not
                // used here.
                var forward = 0d;
                var res = (Rapport.RapportFormelZulagenTaeglich.GetShiftsPerDayBonus(dutyRosterEntry,
                    m_account.GetTimeAccountTarifSettings<TimeAccountSettings.ShiftsPerDayBonusSettings>(persoContract.Contract), true, ref forward));
                // The comparison uses RapportEntry.Value, built from the raw result and the
                // account's IsMinute flag, not the raw result itself.
                value = new Rapport.RapportEntry(res, m_account.IsMinute).Value;
                break;
            case ts_DataTimeAccount.eFormula.Mehrarbeitsentschädigung:
                // The cast requires the settings stored for this account to be
                // DailyOvertimeSettings; any other type throws InvalidCastException.
                var info_set = (TimeAccountSettings.DailyOvertimeSettings)persoContract.Contract.ContractType.PersoParameter.GetTimeAccountTarifSettings(m_account);
                value = Rapport.RapportFormelOvertimeBonus.GetDailyTime(dutyRosterEntry, info_set);
                break;
            default:
                warning = null;
                return true;
        }

        // A true comparison means the configured warning condition is met; false means the entry
        // is valid.
        if (!m_configurationData.PerformComparison(value))
        {
            warning = null;
            return true;
        }

        warning = new DutyRosterEntryWarning(m_configurationData.Message, m_configurationData.Priority, m_configurationData.Color);
        return false;
    }

    public override Type ConfigurationType => (typeof(AccountValueValidationRuleConfiguration));
    public override bool HasExtendedConfiguration => true;

    /// <summary>
    /// True only for a Pauschale account; false when no account is set.
    /// </summary>
    public bool NeedsBonus => m_account?.Formula is ts_DataTimeAccount.eFormula.Pauschale;

    /// <summary>
    /// The tariff is not used; a configuration with default property values is returned.
    /// </summary>
    public override IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData(ts_DataPersoParameter tarif)
    {
        return new AccountValueValidationRuleConfiguration();
    }

    public override IDutyRosterEntryValidationRule CloneRule()
    {
        return new AccountValueValidationRule
        {
            m_account = m_account,
            m_configurationData = m_configurationData,
            m_formulaInformationRepository = m_formulaInformationRepository
        };
    }
}

/// <summary>
/// Serialized to XML with every setting stored as an attribute.
/// </summary>
[XmlRoot]
public class AccountValueValidationRuleConfiguration : DutyRosterEntryValidationRuleConfigurationBase
{

    [XmlAttribute]
    public int AccountId { get; set; }

    [XmlAttribute]
    public double ComparisonValue { get; set; }

    [XmlAttribute]
    public ComparisonPredicate ComparisonOperator { get; set; }

    [XmlAttribute]
    public string Message { get; set; }

    /// <summary>
    /// Applies the chosen operator to the computed value and ComparisonValue.
    /// </summary>
    public bool PerformComparison(double value) => ComparisonOperator.Evaluate(value, ComparisonValue);

    /// <summary>
    /// The summary text shows the operator as a string and the threshold.
    /// </summary>
    public override string ConfigurationInformation => string.Format(Resources.AccountValueValidationRuleConfiguration_ConfigurationInformation,
        ComparisonOperator.ConvertToString(), ComparisonValue);
}
