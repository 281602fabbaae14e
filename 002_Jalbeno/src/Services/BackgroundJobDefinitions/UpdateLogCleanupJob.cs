/*
 * Deletes update log rows older than a configured number of days whenever the job runs, and does
 * nothing if no retention period is set.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Services.BackgroundJobs;
using Jalbeno.SharedServices;

namespace Jalbeno.Services.BackgroundJobDefinitions;

class UpdateLogCleanupJob(ILogger<UpdateLogCleanupJob> logger, JalbenoContext ctx) : AbstractJobService<UpdateLogCleanupJob>(logger, ctx)
{
    protected override async Task Run(Job job)
    {
        var jobDto = Mapper.ToDto(job).Cast<UpdateLogCleanupJobDto>();
        if (!jobDto.Settings.RetentionTimeInDays.HasValue)
        {
            logger.LogInformation("Not configured, do not delete any logs");
            return;
        }

        var now = DateTime.UtcNow;
        // Math.Abs makes a negative setting act like a positive one; e.g. 30 or -30 both keep the
        // last 30 days measured from the current UTC time.
        var deleteUntil = now.AddDays(-Math.Abs(jobDto.Settings.RetentionTimeInDays.Value));
        // ExecuteDeleteAsync issues one set-based DELETE without loading or tracking the rows.
        var deletedLogs = await ctx.UpdateLogs.Where(v => v.Lc < deleteUntil).ExecuteDeleteAsync();
        logger.LogInformation($"Deleted {deletedLogs} login logs");
    }

}
