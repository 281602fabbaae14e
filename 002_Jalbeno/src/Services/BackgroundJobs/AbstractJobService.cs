/*
 * Base for background jobs: Execute loads the Job row by id, runs the subclass's Run, and records
 * the start time as the last successful run only if Run completes.
 */
using Microsoft.EntityFrameworkCore;
using Serilog.Context;
using Jalbeno.Data;
using Jalbeno.Data.Models;

namespace Jalbeno.Services.BackgroundJobs;

public abstract class AbstractJobService<T>
{
    Microsoft.Extensions.Logging.ILogger<T> logger;
    JalbenoContext ctx;

    protected abstract Task Run(Job job);

    protected AbstractJobService(ILogger<T> logger, JalbenoContext ctx)
    {
        this.logger = logger;
        this.ctx = ctx;
    }

    public async Task Execute(int jobId)
    {
        // Both properties are attached to every log line written inside this block, so all lines
        // of one run share an ExecutionId.
        using (LogContext.PushProperty("JobId", jobId))
        using (LogContext.PushProperty("ExecutionId", Guid.NewGuid()))
        {
            var jobExecutionTime = DateTime.Now;
            // FirstAsync throws when no row matches, and since it sits outside the try, that error
            // reaches the caller instead of being logged here.
            var job = await ctx.Jobs.FirstAsync(v => v.JobId == jobId);
            logger.LogInformation("Running job " + job.Name);

            try
            {
                await Run(job);

                logger.LogInformation("Job " + job.Name + " finished");
                job.LastSuccessfulExecution = jobExecutionTime;
                ctx.Update(job);
                await ctx.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                // Only the message is logged and the exception is swallowed, so
                // LastSuccessfulExecution keeps its earlier value.
                logger.LogError("Job " + job.Name + " failed with message: " + ex.Message);
            }
        }

    }
}
