/*
 * Deletes login log rows whose CreatedAt is older than the configured retention period, and skips
 * all deletion when the period is unset.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.SharedServices;

namespace Jalbeno.Services.BackgroundJobs;

class LoginLogCleanupJob(ILogger<LoginLogCleanupJob> logger, JalbenoContext ctx) : AbstractJobService<LoginLogCleanupJob>(logger, ctx)
{
    protected override async Task Run(Job job)
    {
        var jobDto = Mapper.ToDto(job).Cast<LoginLogCleanupJobDto>();
        if (!jobDto.Settings.RetentionTimeInDays.HasValue)
        {
            logger.LogInformation("Not configured, do not delete any logs");
            return;
        }

        var now = DateTime.UtcNow;
        // With a retention of 7, rows created more than seven days before the current UTC time are
        // deleted; the sign of the setting is ignored.
        var deleteUntil = now.AddDays(-Math.Abs(jobDto.Settings.RetentionTimeInDays.Value));
        var deletedLogs = await ctx.LoginLogs.Where(v => v.CreatedAt < deleteUntil).ExecuteDeleteAsync();
        logger.LogInformation($"Deleted {deletedLogs} login logs");
    }

}
