/*
 * Manages stored job definitions and keeps Hangfire recurring-job registrations in step with them.
 * Each public method first checks for the JobManagement role. It then loads or writes Job rows
 * through the context and converts rows with Mapper.ToDto to get their job type and trigger
 * settings. Active jobs are registered under an id built from type and JobId, scheduled by the
 * cron string from TriggerSettings. Deactivation and deletion remove that id.
 * UpdateAllHangfireJobs replays this for every stored row.
 */
using Hangfire;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob;
using Jalbeno.Services.BackgroundJobs;


namespace Jalbeno.Services.BackgroundJobDefinitions;

public class AutomaticBackgroundJobService
{
    private readonly JalbenoContext ctx;
    private readonly UserPermissions permissions;
    private readonly IHttpContextAccessor httpContextAccessor;
    private readonly ILogger<AutomaticBackgroundJobService> logger;

    public AutomaticBackgroundJobService(JalbenoContext ctx, UserPermissions permissions,
        IHttpContextAccessor httpContextAccessor, ILogger<AutomaticBackgroundJobService> logger)
    {
        this.ctx = ctx;
        this.permissions = permissions;
        this.httpContextAccessor = httpContextAccessor;
        this.logger = logger;
    }

    /// <summary>
    /// Active rows are registered or refreshed and inactive ones removed. An unsupported job type
    /// in any row throws and stops the loop, leaving earlier rows already processed.
    /// </summary>
    public async Task UpdateAllHangfireJobs()
    {
        var models = await GetAll();

        foreach (var m in models)
        {
            if (m.IsActive)
                AddOrUpdateHangfireJob(m);
            else
                DeleteHangfireJob(m);
        }
    }

    /// <summary>
    /// Unlike GetById, the returned entities are tracked by the context.
    /// </summary>
    public async Task<IEnumerable<Job>> GetAll()
    {
        ThrowForbiddenIfNotAllowed();

        return await ctx.Jobs.ToListAsync();
    }

    /// <summary>
    /// SingleAsync throws when no row, or more than one, has the id.
    /// </summary>
    public async Task<Job> GetById(int jobId)
    {
        ThrowForbiddenIfNotAllowed();

        return await ctx.Jobs.AsNoTracking().SingleAsync(v => v.JobId == jobId);
    }

    /// <summary>
    /// Mapper.ToJob validates before the row is loaded, so an invalid request fails without reading
    /// the database. Only name, description, job settings and trigger settings are copied, and
    /// IsActive keeps its stored value.
    /// </summary>
    public async Task Update(JobDto request)
    {
        ThrowForbiddenIfNotAllowed();

        var update = Mapper.ToJob(request);

        var entity = await ctx.Jobs.SingleAsync(v => v.JobId == request.JobId);

        //job type must not be updated 
        //job ids must not be updated 
        entity.Name = request.Name;
        entity.Description = update.Description;
        entity.JobSettings = update.JobSettings;
        entity.TriggerSettings = update.TriggerSettings;

        // The registration is refreshed from the new trigger settings before saving. An inactive
        // job stays unregistered until Activate.
        if (entity.IsActive)
            AddOrUpdateHangfireJob(entity);

        await ctx.SaveChangesAsync();
    }

    public async Task<Job> Create(JobDto request)
    {
        ThrowForbiddenIfNotAllowed();

        var entity = Mapper.ToJob(request);

        ctx.Jobs.Add(entity);

        // Saving comes before registration, so a failed save registers nothing. An active job is
        // then registered under the JobId held by the saved entity.
        await ctx.SaveChangesAsync();

        if (entity.IsActive)
            AddOrUpdateHangfireJob(entity);

        return entity;
    }

    public async Task Delete(DeleteJobDto request)
    {
        ThrowForbiddenIfNotAllowed();

        var job = await ctx.Jobs.SingleAsync(v => v.JobId == request.JobId);

        // The recurring job is removed before the row. If saving then fails, the row remains while
        // its Hangfire registration is gone.
        DeleteHangfireJob(job);

        ctx.Jobs.Remove(job);

        await ctx.SaveChangesAsync();
    }

    public async Task TriggerOnce(TriggerJobDto request)
    {
        ThrowForbiddenIfNotAllowed();

        var kJob = Mapper.ToDto(await ctx.Jobs.SingleAsync(v => v.JobId == request.JobId));
        // Queues an immediate run of the recurring job under its Hangfire id. The job's IsActive
        // flag is not checked here.
        RecurringJob.TriggerJob(GetHangfireJobId(kJob));
    }

    public async Task Activate(ActivateJobDto request)
    {
        ThrowForbiddenIfNotAllowed();

        // Registration comes first, so an unsupported job type or interval unit throws there and
        // the active flag is never saved. On an already active job this just refreshes the
        // registration.
        var entity = await ctx.Jobs.SingleAsync(v => v.JobId == request.JobId);

        // add job to background job server if not already existing
        AddOrUpdateHangfireJob(entity);

        // update activation state in database
        entity.IsActive = true;

        await ctx.SaveChangesAsync();
    }

    public async Task Deactivate(DeactivateJobDto request)
    {
        ThrowForbiddenIfNotAllowed();

        var entity = await ctx.Jobs.SingleAsync(v => v.JobId == request.JobId);

        // RemoveIfExists lets deactivation of an unregistered job succeed, and IsActive is still
        // saved as false.
        DeleteHangfireJob(entity);

        entity.IsActive = false;

        await ctx.SaveChangesAsync();
    }

    private void DeleteHangfireJob(Job entity)
    {
        var backgroundJobId = Mapper.ToDto(entity);
        RecurringJob.RemoveIfExists(GetHangfireJobId(backgroundJobId));
    }

    /// <summary>
    /// Each supported type is registered against its own job class, with Execute receiving the
    /// stored JobId. LogCleanupJob, for one, reloads its settings from that id.
    /// </summary>
    private void AddOrUpdateHangfireJob(Job entity)
    {
        var kjob = Mapper.ToDto(entity);

        // Computed before the type switch, so an unsupported interval unit throws before any
        // registration.
        var cronExpression = kjob.TriggerSettings.AsCronExpression();
        
        switch (kjob.JobType)
        {
            case AutomaticBackgroundJobType.ExchangeJob:
                logger.LogInformation("register exchange synchronisation job");
                RecurringJob.AddOrUpdate<ExchangeCalendarSynchronisationJob>(GetHangfireJobId(kjob),
                    service => service.Execute(entity.JobId), cronExpression);
                break;

            case AutomaticBackgroundJobType.LogCleanupJob:
                logger.LogInformation("register log cleanup job");
                RecurringJob.AddOrUpdate<LogCleanupJob>(GetHangfireJobId(kjob),
                    service => service.Execute(entity.JobId), cronExpression);
                break;

            case AutomaticBackgroundJobType.ScheduleDataImport:
                logger.LogInformation("register schedule data import job");
                RecurringJob.AddOrUpdate<ScheduleDataImportJob>(GetHangfireJobId(kjob),
                    service => service.Execute(entity.JobId), cronExpression);
                break;

            case AutomaticBackgroundJobType.ScheduleExport:
                logger.LogInformation("register schedule export job");
                RecurringJob.AddOrUpdate<ScheduleExportJob>(GetHangfireJobId(kjob),
                    service => service.Execute(entity.JobId), cronExpression);
                break;

            default:
                throw new System.Exception("not supported job type " + kjob.JobType);
        }
    }

    /// <summary>
    /// Builds the recurring-job id; for example, a log cleanup job with JobId 7 becomes
    /// logcleanupjob-7. Registration, removal and triggering all look jobs up by this id, so
    /// changing a prefix leaves jobs registered under the old id unreachable from here.
    /// </summary>
    private static string GetHangfireJobId(JobDto job) => job.JobType switch
    {
        AutomaticBackgroundJobType.ExchangeJob => $"exchangejob-{job.JobId}",
        AutomaticBackgroundJobType.LogCleanupJob => $"logcleanupjob-{job.JobId}",
        AutomaticBackgroundJobType.ScheduleDataImport => $"scheduledataimportjob-{job.JobId}",
        AutomaticBackgroundJobType.ScheduleExport => $"exportjob-{job.JobId}",
        _ => throw new System.Exception("not supported job type id " + job.JobType)
    };

    private void ThrowForbiddenIfNotAllowed()
    {
        if (!IsAnyOperationAllowed())
            throw new ForbiddenException("You need the JobManagement role");
    }

    /// <summary>
    /// With no HTTP context, such as outside a request, the role check is skipped. Within a request
    /// the caller needs a JobManagement rule.
    /// </summary>
    private bool IsAnyOperationAllowed()
        => httpContextAccessor.HttpContext == null || 
            permissions.ContainsAnyRule("JobManagement");
}
