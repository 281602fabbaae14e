/*
 * Deletes log rows older than a retention period read from the stored job's settings, given the
 * job's id when run.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Jalbeno.Data;
using Jalbeno.Data.Models;

namespace Jalbeno.Services.BackgroundJobs;

public class LogCleanupJob
{
    private readonly JalbenoContext ctx;
    private readonly ILogger<LogCleanupJobDto> logger;
        
    public LogCleanupJob(JalbenoContext ctx, ILogger<LogCleanupJobDto> logger)
    {
        this.ctx = ctx;
        this.logger = logger;
    }
        
    public async Task Execute(int jobId)
    {
        var job = Mapper.ToDto(await ctx.Jobs.SingleAsync(v => v.JobId == jobId)).Cast<LogCleanupJobDto>();

        // A missing retention leaves every log in place.
        if(!job.Settings.RetentionTimeInDays.HasValue)
        {
            logger.LogInformation("Not configured, do not delete any logs");
            return;
        }

        var utcTimeNow = DateTime.UtcNow;
            
        // Math.Abs makes the sign irrelevant: 30 or -30 both give a UTC cutoff 30 days before now.
        var deleteUntil = utcTimeNow.AddDays(-Math.Abs(job.Settings.RetentionTimeInDays.Value));
            
        // Deletes in one database statement without loading the rows. Logs stamped exactly at the
        // cutoff are kept.
        await ctx.Logs.Where(v => v.TimeStamp < deleteUntil).ExecuteDeleteAsync();
    }
}
