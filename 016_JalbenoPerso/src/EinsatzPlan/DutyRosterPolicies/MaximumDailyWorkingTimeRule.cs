/*
 * A validation rule that flags a duty roster entry whose daily working time exceeds a configured
 * number of minutes. ValidateEntry skips the check when there is no entry or the maximum is 0.
 * Otherwise it either adds up the entry's own shift minutes or gathers work blocks from the
 * previous, current and next day and hands them to PersoDutyRosterValidator.CheckWorkingTime. The
 * configuration class holds the threshold, the mode flag and the excluded time account ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;

public partial class MaximumDailyWorkingTimeRule : DutyRosterEntryValidationRuleBase
{
    #region fields

    /// <summary>
    /// ValidateEntry reads this without a null check, so it must be assigned before validation. In
    /// this file it is only copied over in CloneRule.
    /// </summary>
    private MaximumDailyWorkingTimeRuleConfiguration m_configurationData;

    #endregion fields

    #region IDutyRosterEntryValidationRule implementation

    public const string ValidationRuleId = "Jalbeno.MaximumDailyWorkingTimeRule";

    public override string Id =>
        ValidationRuleId;

    public override string DisplayName =>
        Resources.MaximumDailyWorkingTimeRule_DisplayName;

    #endregion IDutyRosterEntryValidationRule implementation

    #region IDutyRosterEntryValidationRule methods

    public override IDutyRosterEntryValidationRule CloneRule()
    {
        // The clone shares the same configuration object, so a change made through one rule is
        // seen by the other.
        return new MaximumDailyWorkingTimeRule()
        {
            m_configurationData = m_configurationData
        };
    }

    public override bool ValidateEntry(
        ts_DataContractDepartment persoContract,
        IDataDienstplanEintrag dutyRosterEntry,
        [CanBeNull] IDataDienstplanEintrag dayBefore,
        [CanBeNull] IDataDienstplanEintrag nextDay,
        out IDutyRosterEntryWarning warning)
    {
        // A maximum of 0 turns the rule off: the entry passes with no warning.
        if (dutyRosterEntry == null || m_configurationData.MaximumDailyWorkingMinutes == 0)
        {
            warning = null;
            return true;
        }

        if (m_configurationData.Check24HourMaxWorkingTime)
            return CheckBy24hRule(dutyRosterEntry, dayBefore, nextDay, out warning);
        else
            return CheckByWorkingTime(dutyRosterEntry, out warning);
    }

    private bool CheckByWorkingTime(IDataDienstplanEintrag dutyRosterEntry, out IDutyRosterEntryWarning warning)
    {
        // Shifts with no time account are skipped along with excluded ones. For example, shifts of
        // 300 and 240 minutes, where the 240 is booked to an excluded account, plus 60 other
        // minutes give 360.
        var workingMinutes =
            dutyRosterEntry.WorkShifts.Where(n => n.TimeAccount != null
                && !m_configurationData.ExcludeTimeAccountIds.Contains(n.TimeAccount.TimeAccountId))
                .Sum(n => n.WorkingMinutes)
            + dutyRosterEntry.OtherWorkingMinutes;

        // The comparison is strict. With a maximum of 600, exactly 600 minutes passes and 601
        // fails.
        if (workingMinutes > m_configurationData.MaximumDailyWorkingMinutes)
        {
            // The message shows the actual and the allowed time, both formatted by Minutes2Pretty.
            // Priority and color come from the configuration.
            warning = new DutyRosterEntryWarning(
                string.Format(
                    Resources.MaximumDailyWorkingTimeRule_CheckByWorkingTime,
                    ts_Convert.Minutes2Pretty(workingMinutes),
                    ts_Convert.Minutes2Pretty(m_configurationData.MaximumDailyWorkingMinutes)),
                m_configurationData.Priority,
                m_configurationData.Color);

            return false;
        }

        warning = null;
        return true;
    }

    private bool CheckBy24hRule(
        IDataDienstplanEintrag dutyRosterEntry,
        [CanBeNull] IDataDienstplanEintrag dayBefore,
        [CanBeNull] IDataDienstplanEintrag nextDay,
        out IDutyRosterEntryWarning warning)
    {
        // prepare WorkTimeBlocks of day before, current day and next day
        IList<ts_DataDutyRoster.WorkTimeBlock> workTimeBlocks = new List<ts_DataDutyRoster.WorkTimeBlock>();

        // A missing neighbouring day adds no blocks. Blocks are added in the order previous day,
        // current day, next day.
        if (dayBefore != null)
            workTimeBlocks.AddRange(dayBefore.GetWorkBlocks());

        workTimeBlocks.AddRange(dutyRosterEntry.GetWorkBlocks());

        if (nextDay != null)
            workTimeBlocks.AddRange(nextDay.GetWorkBlocks());

        // Both the result and the warning come entirely from the shared validator.
        return PersoDutyRosterValidator.CheckWorkingTime(
            workTimeBlocks,
            m_configurationData.MaximumDailyWorkingMinutes,
            dutyRosterEntry,
            out warning);
    }

    public override Type ConfigurationType => typeof(MaximumDailyWorkingTimeRuleConfiguration);

    public override IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData(
        ts_DataPersoParameter tarif)
    {
        var configuration = new MaximumDailyWorkingTimeRuleConfiguration();

        // The 10-hour default (600 minutes) is set only when no tariff parameter is passed. With a
        // tariff, the maximum stays 0, which ValidateEntry treats as disabled.
        if (tarif == null)
        {
            configuration.MaximumDailyWorkingMinutes = 10 * 60;
        }

        return configuration;
    }

    public override bool HasExtendedConfiguration => true;

    #endregion IDutyRosterEntryValidationRule methods
}

#region maximum daily working time rule configuration

[XmlRoot]
public class MaximumDailyWorkingTimeRuleConfiguration : DutyRosterEntryValidationRuleConfigurationBase
{
    #region properties

    public bool Check24HourMaxWorkingTime { get; set; }
    public int MaximumDailyWorkingMinutes { get; set; }
    /// <summary>
    /// Starts as an empty list, so Contains in CheckByWorkingTime works on a fresh configuration.
    /// </summary>
    public List<int> ExcludeTimeAccountIds { get; set; } = new();

    #endregion properties

    #region IDutyRosterHandlingData implementation

    /// <summary>
    /// Presents the threshold as hours using ToHourString on the minute value.
    /// </summary>
    public override string ConfigurationInformation =>
        string.Format(Resources.MaximumDailyWorkingTimeRuleConfiguration_MaximalWorkingTime,
            MaximumDailyWorkingMinutes.ToHourString());

    #endregion IDutyRosterHandlingData implementation
}

#endregion maximum daily working time rule configuration
