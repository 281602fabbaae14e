/*
 * Flags a working duty roster entry when none of its periods starts inside one of the department's
 * default shift-begin windows. Initialize or GetNewConfigurationData stores the configuration,
 * which adds nothing beyond the base settings and supplies only priority and colour. ValidateEntry
 * finds the department's working-time settings through the entry's contract department on the
 * entry's date. It passes entries without working time and departments without windows. Otherwise
 * it warns unless some period start falls inside a window.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;

public class DutyRosterShiftInDefaultPeriodValueValidationRule : DutyRosterEntryValidationRuleBase
{
    /// <summary>
    /// ValidateEntry dereferences this only when building a warning, so a null configuration fails
    /// there.
    /// </summary>
    private DutyRosterShiftInDefaultPeriodValueValidationRuleConfiguration m_configurationData;

    public const string ValidationRuleId = "Jalbeno.DutyRosterShiftInDefaultPeriodValueValidationRule";

    public override string Id => ValidationRuleId;

    public override string DisplayName => Resources.DutyRosterShiftInDefaultPeriodValueValidationRule_DisplayName;

    /// <summary>
    /// The manager is ignored; a configuration of another type throws InvalidCastException, while
    /// null is stored as null.
    /// </summary>
    public override void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration? configurationData = null)
    {
        
        m_configurationData = (DutyRosterShiftInDefaultPeriodValueValidationRuleConfiguration)configurationData;
    }    

    public override bool ValidateEntry(ts_DataContractDepartment persoContract, IDataDienstplanEintrag? dutyRosterEntry, IDataDienstplanEintrag? dayBefore, IDataDienstplanEintrag? nextDay, out IDutyRosterEntryWarning? warning)
    {
        if (dutyRosterEntry == null || !dutyRosterEntry.HasArbeitszeit())
        {
            warning = null;
            return true;
        }
        // When no contract department exists for the date, a new default settings object is used
        // instead.
        var settings = dutyRosterEntry.Contract.GetContractDepartment(dutyRosterEntry.Date2)?.WorkArea.Department.DepartmentWorkingTimeSettings ?? new DepartmentWorkingTimeSettings();
        // No default windows means no restriction on shift start, so the entry passes.
        if (settings.DefaultShiftBeginPeriods.Count == 0)
        {
            warning = null;
            return true;
        }
        var periods = dutyRosterEntry.GetPeriods();
        // One matching period start is enough: periods starting at 06:00 and 14:00 pass if any
        // window covers either start.
        foreach (var period in periods)
        {
            if (settings.IsInDefaultShiftPeriod(period.Start))
            {
                warning = null;
                return true;
            }
        }

        // The allowed windows are joined with "/" into the message text; the warning is given the
        // configured priority and colour.
        warning = new DutyRosterEntryWarning(string.Format(Resources.DutyRosterShiftInDefaultPeriodValueValidationRule_ValidateEntryFailed_ShiftStartInvalid, settings.DefaultShiftBeginPeriods.JoinToString("/", n=> n.ToString())), m_configurationData.Priority, m_configurationData.Color);
        return false;
    }

    public override Type ConfigurationType => (typeof(DutyRosterShiftInDefaultPeriodValueValidationRuleConfiguration));
    /// <summary>
    /// No extra settings beyond the shared ones.
    /// </summary>
    public override bool HasExtendedConfiguration => false;

    [NotNull]
    public override IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData(ts_DataPersoParameter tarif)
    {
        // Also replaces this rule's own configuration with the new object before returning it.
        m_configurationData = new DutyRosterShiftInDefaultPeriodValueValidationRuleConfiguration();
        return m_configurationData;
    }

    public override IDutyRosterEntryValidationRule CloneRule() =>
        new DutyRosterShiftInDefaultPeriodValueValidationRule
        {
            m_configurationData = m_configurationData,
        };
}

/// <summary>
/// Carries no fields of its own, so its summary text is empty.
/// </summary>
public class DutyRosterShiftInDefaultPeriodValueValidationRuleConfiguration : DutyRosterEntryValidationRuleConfigurationBase
{
    public override string ConfigurationInformation => string.Empty;
}
