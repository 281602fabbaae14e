/*
 * Runs a command-line job that moves the duty roster periods of each department with a release
 * model to a new status for a number of weeks. Run checks the switch, loads the global
 * ReleaseDutiesJobSettings, resolves them through ReleaseDutiesJobParameters.FromSettings and
 * validates them before calling ReleaseDuties. The settings class keeps plain ids for XML storage,
 * while the parameters class holds cached status records, and GetSettings converts them back. One
 * release period is worked out per run and passed with both statuses to IDutyRosterReleaseService
 * for each department.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common.Logging;
using Jalbeno.Core.Jobs;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.CommandLineParser.Arguments;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.DutyRosterRelease;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.Jobs;

public class ReleaseDutiesJob : IJob
{
    #region Constants

    private const string ArgumentLongName = "releaseduties";

    #endregion Constants
        
    #region Fields

    private readonly Core.Settings.ISettingsService m_settingsService;
    private readonly ILog m_log;
    private readonly IDutyRosterReleaseService m_dutyRosterReleaseService;

    #endregion Fields

    #region Con-/Destructors

    public ReleaseDutiesJob(Core.Settings.ISettingsService settingsService, ILog log, IDutyRosterReleaseService dutyRosterReleaseService)
    {
        m_settingsService = settingsService;
        m_log = log;
        m_dutyRosterReleaseService = dutyRosterReleaseService;
    }

    #endregion Con-/Destructors

    #region Methods

    #region Implementation of IJob

    public string Name => Resources.ReleaseDutiesJob_Name;

    public string Description => Resources.ReleaseDutiesJob_Description;

    /// <summary>
    /// Only one switch is offered and it is marked non-optional. Run does nothing unless that
    /// switch was parsed with the value true.
    /// </summary>
    public IEnumerable<Argument> GetArguments()
    {
        return new[]
        {
            new SwitchArgument(' ', ArgumentLongName, false) {Optional = false}
        };
    }

    public void Run(IEnumerable<Argument> parsedArguments)
    {
        var argument = parsedArguments.FirstOrDefault(a => a.LongName == ArgumentLongName) as SwitchArgument;
            
        if (argument is not {Parsed: true, Value: true}) return;

        var settings = m_settingsService.GetGlobalSetting<ReleaseDutiesJobSettings>();
            
        if (settings == null)
        {
            m_log.Error("Einstellungen nicht vorhanden.");
            return;
        }

        // Validation runs before the Enabled check, so a disabled job with broken settings still
        // logs an error and not the disabled message.
        var parameters = ReleaseDutiesJobParameters.FromSettings(settings);

        if (parameters == null || !parameters.Validate())
        {
            m_log.Error("Einstellungen sind Fehlerhaft.");
            return;
        }

        if (!parameters.Enabled)
        {
            m_log.Info("Auftrag ist deaktiviert.");
            return;
        }

        // Exceptions from the release are logged here and do not propagate out of Run.
        try
        {
            ReleaseDuties(parameters);
        }
        catch (Exception e)
        {
            m_log.Error(m => m("Freigabe von Dienstplaneinträgen fehlgeschlagen"), e);
        }
    }

    #endregion Implementation of IJob

    /// <summary>
    /// Applies the new status to every department whose DutyRosterReleaseModel is set, all over the
    /// same period. A failing department is logged and the loop carries on with the next one.
    /// </summary>
    private void ReleaseDuties(ReleaseDutiesJobParameters parameters)
    {
        // get departments with release
        var departments = ts_evt.DataCache
                                        .GetMasterDataList<ts_DataDepartment_C, ts_DataDepartment>()
                                        .Where(d => d.DutyRosterReleaseModel != null)
                                        .ToList();

        // Computed once before the loop so that every department gets the identical period, even
        // if the run crosses midnight.
        var period = GetReleasePeriod(parameters);

        foreach (var department in departments)
        {
            var result = m_dutyRosterReleaseService.SetPeriodStatus(department, period, parameters.NewStatus, parameters.RequiredCurrentStatus);

            if (!result.Success)
            {
                m_log.Error(m => m("Freigabe von Dienstplaneinträgen fehlgeschlagen ({0}, {1}, {2}).", department, period, parameters.NewStatus));
            }
            else if (!string.IsNullOrEmpty(result.Message))
            {
                m_log.Warn(m => m("Freigabe von Dienstplaneinträgen erfolgreich. Es sind aber Probleme aufgetreten. ({0}, {1}, {2}).", department, period, parameters.NewStatus));
            }
        }
    }

    /// <summary>
    /// Takes the release-day date from GetLastWeekday and then the Sunday that GetNextWeekday
    /// returns from it. The period starts the day after that Sunday and ends NumberOfWeeksToRelease
    /// weeks after it. For example, if that Sunday is day S and 2 weeks are released, the period
    /// runs from S+1 to S+14, which is exactly two Monday-to-Sunday weeks.
    /// </summary>
    private static Zeitraum GetReleasePeriod(ReleaseDutiesJobParameters parameters)
    {
        var today = DateTime.Today.GetLastWeekday(parameters.ReleaseDay);
        var endOfLastWeek = today.GetNextWeekday(DayOfWeek.Sunday);
        var startOfLastWeek = endOfLastWeek.AddDays(1);
        var releaseTo = endOfLastWeek.AddDays(parameters.NumberOfWeeksToRelease * 7);

        var period = new Zeitraum(startOfLastWeek, releaseTo);

        return period;
    }

    #endregion Methods
}


/// <summary>
/// Resolved form of ReleaseDutiesJobSettings that holds status records from the data cache in place
/// of ids.
/// </summary>
public class ReleaseDutiesJobParameters
{
    #region Constructors

    [CanBeNull]
    [ContractAnnotation("null=>null")]
    public static ReleaseDutiesJobParameters FromSettings([CanBeNull] ReleaseDutiesJobSettings settings)
    {
        if (settings == null) return null;

        // A NewStatusId of 0 gives a null NewStatus. If the id lookup returns null,
        // RequiredCurrentStatus stays null. Validate rejects both cases.
        var result = new ReleaseDutiesJobParameters
        {
            Enabled = settings.Enabled,
            NewStatus = settings.NewStatusId == 0 ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDutyRosterPeriodStatus_C, ts_DataDutyRosterPeriodStatus>(settings.NewStatusId),
            RequiredCurrentStatus = ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataDutyRosterPeriodStatus_C, ts_DataDutyRosterPeriodStatus>(settings.RequiredCurrentStatusIds)?.ToList(),
            NumberOfWeeksToRelease = settings.NumberOfWeeksToRelease,
            ReleaseDay = settings.ReleaseDay,
        };

        return result;
    }

    #endregion Constructors

    #region Converting

    /// <summary>
    /// Expects NewStatus and RequiredCurrentStatus to be set, as a passing Validate ensures. The
    /// required statuses are joined back into the id string that FromSettings reads.
    /// </summary>
    public ReleaseDutiesJobSettings GetSettings()
    {
        var settings = new ReleaseDutiesJobSettings
        {
            Enabled = Enabled,
            NewStatusId = NewStatus.DutyRosterPeriodStatusId,
            NumberOfWeeksToRelease = NumberOfWeeksToRelease,
            RequiredCurrentStatusIds = RequiredCurrentStatus.JoinIdString(s => s.DutyRosterPeriodStatusId),
            ReleaseDay = ReleaseDay
        };
        return settings;
    }

    #endregion Converting

    #region Auto-Properties

    /// <summary>
    /// The default of 1 applies only to objects built directly. FromSettings overwrites it, so a
    /// stored value of 0 fails Validate.
    /// </summary>
    public int NumberOfWeeksToRelease { get; set; } = 1;

    public bool Enabled { get; set; }

    public List<ts_DataDutyRosterPeriodStatus> RequiredCurrentStatus { get; set; }

    public ts_DataDutyRosterPeriodStatus NewStatus { get; set; }

    public DayOfWeek ReleaseDay { get; set; }

    #endregion Auto-Properties

    #region Methods

    /// <summary>
    /// Rejects a missing new status, an empty required list, a new status that EqualsAny finds
    /// among the required ones, and a week count below 1.
    /// </summary>
    public bool Validate()
    {
        if (NewStatus == null)
            return false;

        if (RequiredCurrentStatus == null || RequiredCurrentStatus.Count == 0)
            return false;

        if (NewStatus.EqualsAny(RequiredCurrentStatus))
            return false;

        if (NumberOfWeeksToRelease <= 0)
            return false;

        return true;
    }

    #endregion Methods
}


[XmlRoot]
[SettingsInfo("ReleaseDutiesJobSettings", "Settings")]
public class ReleaseDutiesJobSettings
{
    #region Auto-Properties

    public bool Enabled { get; set; }

    public string RequiredCurrentStatusIds { get; set; }

    public int NewStatusId { get; set; }

    public DayOfWeek ReleaseDay { get; set; }

    public int NumberOfWeeksToRelease { get; set; }

    #endregion Auto-Properties
}
