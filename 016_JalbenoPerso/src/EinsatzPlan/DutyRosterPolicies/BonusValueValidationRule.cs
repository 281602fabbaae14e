/*
 * Warns when the total of one bonus type on a duty roster entry meets a configured comparison.
 * ValidateEntry sums BonusValue over the entry's bonuses whose type equals m_bonus. It hands that
 * total to the configuration's PerformComparison. A match yields a warning with the configured
 * message, priority and colour and a false return. Entries without bonuses pass without any
 * comparison.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;

public partial class BonusValueValidationRule : DutyRosterEntryValidationRuleBase
{
    private BonusValueValidationRuleConfiguration m_configurationData;
    /// <summary>
    /// Bonus type whose entries are summed.
    /// </summary>
    private ts_DataBonus m_bonus;

    public const string ValidationRuleId = "Jalbeno.BonusValueValidationRule";

    public override string Id => ValidationRuleId;

    public override string DisplayName => Resources.BonusValueValidationRule_DisplayName;

    public override bool ValidateEntry(ts_DataContractDepartment persoContract, IDataDienstplanEintrag? dutyRosterEntry, IDataDienstplanEintrag? dayBefore, IDataDienstplanEintrag? nextDay, out IDutyRosterEntryWarning? warning)
    {
        // An entry with an empty bonus list passes before comparing, so a zero total from no
        // bonuses never warns, even with an operator such as "less than".
        if (dutyRosterEntry == null || dutyRosterEntry.BonusList.Count == 0)
        {
           warning = null;
            return true;
        }

        // Two matching bonuses of 2 and 3 give 5; if bonuses exist but none match, the sum is 0
        // and is still compared.
        var value = dutyRosterEntry.BonusList.Where(n => n.BonusType == m_bonus).Sum(m => m.BonusValue);

        if (!m_configurationData.PerformComparison(value))
        {
            warning = null;
            return true;
        }

        warning = new DutyRosterEntryWarning(m_configurationData.Message, m_configurationData.Priority, m_configurationData.Color);
        return false;
    }

    public override Type ConfigurationType => (typeof(BonusValueValidationRuleConfiguration));

    public override IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData(ts_DataPersoParameter tarif)
    {
        return new BonusValueValidationRuleConfiguration();
    }

    /// <summary>
    /// The clone shares the same configuration and bonus references.
    /// </summary>
    public override IDutyRosterEntryValidationRule CloneRule() =>
        new BonusValueValidationRule
        {
            m_configurationData = m_configurationData,
            m_bonus = m_bonus
        };


    public override bool HasExtendedConfiguration => true;
}

[XmlRoot]
public class BonusValueValidationRuleConfiguration : DutyRosterEntryValidationRuleConfigurationBase
{
    /// <summary>
    /// XmlIgnore keeps the computed summary text out of the serialized configuration.
    /// </summary>
    [XmlIgnore]
    public override string ConfigurationInformation =>
        string.Format(Resources.BonusValueValidationRuleConfiguration_ConfigurationInformation_Warnung_wenn__0___1_, ComparisonOperator.ConvertToString(), ComparisonValue);

    [XmlAttribute]
    public int BonusId { get; set; }

    [XmlAttribute]
    public double ComparisonValue { get; set; }

    [XmlAttribute]
    public ComparisonPredicate ComparisonOperator { get; set; }

    [XmlAttribute]
    public string Message { get; set; }

    public bool PerformComparison(double value) => ComparisonOperator.Evaluate(value, ComparisonValue);
}
