using Common.Logging;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Services.BackgroundJobs;

/// <summary>
/// Runs the stored export (PlanExports) the job's settings name through the export job "exportjob" (012's
/// RunExportJob), as the job agent runs it (its switch -e with the export's name), in the name of the settings' user.
/// </summary>
public class ScheduleExportJob(
    [FromKeyedServices("exportjob")] Jalbeno.Core.Jobs.IJob exportJob,
    ILog log,
    ILogger<ScheduleExportJob> logger,
    JalbenoContext ctx
) : AbstractJobService<ScheduleExportJob>(logger, ctx)
{
    private readonly JalbenoContext _ctx = ctx;

    protected override async Task Run(Job job)
    {
        var settings = Mapper.ToDto(job).Cast<ScheduleExportJobDto>().Settings;
        var export = await _ctx.PlanExports.SingleAsync(e => e.PlanExportId == settings.ExportScheduleId);
        using (ts_Security.RunAs(() => new ts_DataUser_C(ts_evt.aktConnection, settings.UserId).FirstOrDefault()))
            new Jalbeno.Core.Jobs.JobRunnerService(log, [exportJob]).RunJobs(["-e", export.PlanExportBez]);
    }
}
