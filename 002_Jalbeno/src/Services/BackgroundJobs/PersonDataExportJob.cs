/*
 * Declares a person-data export job, its empty settings class and a DTO that ties them to the
 * PersonDataExportJob type. The constructor forwards only the logger and database context to the
 * base class.
 */
using Common.Logging;
using Microsoft.Extensions.Logging;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Perso.Common;
using Jalbeno.Perso.DMZGA;
using Jalbeno.Perso.DutyRosterRelease;

namespace Jalbeno.Services.BackgroundJobs;

public class PersonDataExportJob: AbstractJobService<PersonDataExportJob>
{
    /// <summary>
    /// The log, settings and duty-roster parameters are accepted but not stored.
    /// </summary>
    public PersonDataExportJob(ILog log, ISettingsService settingsService, IDutyRosterReleaseService dutyRosterReleaseService, ILogger<PersonDataExportJob> logger, JalbenoContext ctx) : base(logger, ctx)
    {
    }
}

public class PersonDataExportJobSettings
{
    

}
/// <summary>
/// Passes AutomaticBackgroundJobType.PersonDataExportJob to the base record so this DTO maps to the
/// export job.
/// </summary>
public record PersonDataExportJobDto(int JobId, string Name, string? Description, bool IsActive, PersonDataExportJobSettings Settings, TriggerSettings TriggerSettings, DateTime? LastSuccessfulExecution ) : JobDto(JobId, Name, Description, IsActive, TriggerSettings, AutomaticBackgroundJobType.PersonDataExportJob, LastSuccessfulExecution)
{
    public PersonDataExportJobSettings Settings { get; init; } = Settings;
}
