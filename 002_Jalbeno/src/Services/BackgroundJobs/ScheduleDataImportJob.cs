using Common.Logging;
using Microsoft.Extensions.Logging;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Import;

namespace Jalbeno.Services.BackgroundJobs;

/// <summary>
/// The job type is always ScheduleDataImport. Settings stays on this record and is not handed to
/// JobDto.
/// </summary>
public record ScheduleDataImportJobDto(
    int JobId,
    string Name,
    string Description,
    bool IsActive,
    ScheduleDataImportJobSettings Settings,
    TriggerSettings TriggerSettings,
    DateTime? LastSuccessfulExecution
) : JobDto(
    JobId,
    Name,
    Description,
    IsActive,
    TriggerSettings,
    AutomaticBackgroundJobType.ScheduleDataImport,
    LastSuccessfulExecution
);

/// <summary>
/// The user in whose name the import runs (the import asks for a member of "Konfigurieren"), as the export job's.
/// </summary>
public class ScheduleDataImportJobSettings
{
    public int UserId { get; set; }
}

/// <summary>
/// The logger and context go to AbstractJobService. The controller, manager and log are kept for
/// the handover in Run.
/// </summary>
public class ScheduleDataImportJob(
    ScheduleDataImportController importController,
    IScheduleDataImportManager scheduleDataImportManager,
    ILog log,
    ILogger<ScheduleDataImportJob> logger,
    JalbenoContext ctx
) : AbstractJobService<ScheduleDataImportJob>(logger, ctx)
{
    private readonly ScheduleDataImportController scheduleDataImportController = importController;

    private readonly IScheduleDataImportManager _scheduleDataImportManager = scheduleDataImportManager;
    /// <summary>
    /// The field has the same name as the parameter, and the initializer reads the constructor
    /// parameter.
    /// </summary>
    private readonly ILog log = log;

    /// <summary>
    /// Run hands over to the import routine's job, made from the stored dependencies and run as the job agent runs it
    /// (its switch on the command line), in the name of the settings' user.
    /// </summary>
    protected override async Task Run(Job job)
    {
        var settings = Mapper.ToDto(job).Cast<ScheduleDataImportJobDto>().Settings;
        using (ts_Security.RunAs(() => new ts_DataUser_C(ts_evt.aktConnection, settings.UserId).FirstOrDefault()))
            new Jalbeno.Core.Jobs.JobRunnerService(log, [new Jalbeno.Dispo.Import.ScheduleDataImportJob(scheduleDataImportController, _scheduleDataImportManager, log)]).RunJobs(["--scheduledataimport"]);
    }
}
