/*
 * Converts between the stored Job row, which keeps job and trigger settings as serialized strings
 * and the type as a raw id, and the typed per-type JobDto records.
 */
using System.Text.Json;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Global;
using Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob;

namespace Jalbeno.Services.BackgroundJobs;

public static class Mapper
{
    /// <summary>
    /// Copies the common fields and turns the job type into its raw id. Lc, Uc, Lm and Um are not
    /// set here.
    /// </summary>
    private static Job MapToJob<T>(T v, string jobSettings) where T : JobDto
    {
        return new Job
        {
            JobId = v.JobId,
            Name = v.Name,
            Description = v.Description,
            JobTypeId = Job.JobTypes.ToRaw(v.JobType),
            IsActive = v.IsActive,
            JobSettings = jobSettings,
            TriggerSettings = Serialization.Serialize(v.TriggerSettings)
        };
    }

    /// <summary>
    /// Only the known record types map; any other throws before validation runs.
    /// </summary>
    public static Job ToJob(JobDto v)
    {
        // The pattern match picks the concrete record so that its own settings type is serialized.
        // The base JobDto carries no settings.
        var job = v switch
        {
            ExchangeJobDto ex => MapToJob(v, Serialization.Serialize(ex.Settings)),
            LogCleanupJobDto l => MapToJob(v, Serialization.Serialize(l.Settings)),
            ScheduleDataImportJobDto s => MapToJob(v, Serialization.Serialize(s.Settings)),
            ScheduleExportJobDto e => MapToJob(v, Serialization.Serialize(e.Settings)),
            _ => throw new System.Exception("not supported")
        };

        // Validation runs on the mapped row after serialization. A failure surfaces as a bad
        // request rather than a general exception.
        if(!job.IsValid())
            throw new BadRequestException("Job is not valid");

        return job;
    }

    /// <summary>
    /// Selects the record type by the raw type id. Exchange and log cleanup records carry Lc, Uc,
    /// Lm and Um, while schedule import and export records carry LastSuccessfulExecution instead.
    /// Each settings string is deserialized into its own type, with a fresh default instance passed
    /// alongside. An unknown type id throws, so every service call that needs the Hangfire id also
    /// fails for that row.
    /// </summary>
    public static JobDto ToDto(Job v) => v.JobTypeId switch
    {
        "jalbeno.agentjobs.exchangesynchronisation" => new ExchangeJobDto(
            v.JobId,
            v.Name,
            v.Description,
            v.IsActive,
            Serialization.Deserialize(v.JobSettings, new ExchangeCalendarSynchronisationJobSettings()),
            Serialization.Deserialize(v.TriggerSettings, new TriggerSettings()),
            v.Lc,
            v.Uc,
            v.Lm,
            v.Um),
        "jalbeno.agentjobs.logcleanup" => new LogCleanupJobDto(
            v.JobId,
            v.Name,
            v.Description,
            v.IsActive,
            Serialization.Deserialize(v.JobSettings, new LogCleanupJobSettings()),
            Serialization.Deserialize(v.TriggerSettings, new TriggerSettings()),
            v.Lc,
            v.Uc,
            v.Lm,
            v.Um),
        Job.JobTypes.ScheduleDataImport => new ScheduleDataImportJobDto(
            v.JobId,
            v.Name,
            v.Description,
            v.IsActive,
            Serialization.Deserialize(v.JobSettings, new ScheduleDataImportJobSettings()),
            Serialization.Deserialize(v.TriggerSettings, new TriggerSettings()),
            v.LastSuccessfulExecution),
        Job.JobTypes.ScheduleExport => new ScheduleExportJobDto(
            v.JobId,
            v.Name,
            v.Description,
            v.IsActive,
            Serialization.Deserialize(v.JobSettings, new ScheduleExportSettings()),
            Serialization.Deserialize(v.TriggerSettings, new TriggerSettings()),
            v.LastSuccessfulExecution),
        _ => throw new System.Exception("not supported")
    };
}
