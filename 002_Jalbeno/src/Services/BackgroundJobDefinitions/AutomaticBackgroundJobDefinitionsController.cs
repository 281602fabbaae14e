/*
 * Exposes background job definitions over HTTP, with every action delegating to the injected
 * AutomaticBackgroundJobService except the template action, which builds its result locally. Read
 * actions turn the service's jobs into DTOs through Mapper.ToDto, while write actions pass the
 * request DTOs straight through. Templates are built per request with fresh UtcNow start times and
 * are never saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Data.Models;
using Jalbeno.Services.BackgroundJobs;

namespace Jalbeno.Services.BackgroundJobDefinitions;

public record TriggerJobDto(int JobId);

public record DeleteJobDto(int JobId);

/// <summary>
/// [ApiController] binds the complex action parameters from the request body and answers invalid
/// model state with 400 before the action runs; with [controller] the routes become
/// api/AutomaticBackgroundJobDefinitions/ plus each action's template, such as get-all.
/// </summary>
[ApiController]
[Route("api/[controller]")]
public class AutomaticBackgroundJobDefinitionsController(AutomaticBackgroundJobService service) : ControllerBase
{
    [HttpGet("get-all")]
    public async Task<IEnumerable<JobDto>> GetAll()
    {
        var services = await service.GetAll();
        // Select is lazy, so Mapper.ToDto runs for each job only when the response serializer
        // enumerates the sequence.
        return services.Select(Mapper.ToDto);
    }

    [HttpGet("get-by-id")]
    public async Task<JobDto> GetById([FromQuery] int jobId)
    {
        // jobId is read from the query string, for example get-by-id?jobId=5.
        var job = await service.GetById(jobId);
        return Mapper.ToDto(job);
    }

    /// <summary>
    /// Returns an unsaved blank job for the client to fill in; ExchangeSynchronization, LogCleanup,
    /// ScheduleDataImport and ScheduleExport have templates.
    /// </summary>
    [HttpGet("get-new-job-template")]
    public JobDto GetNewEmptyJob([FromQuery] AutomaticBackgroundJobType jobType)
    {
        // Each branch returns a new DTO with 0 and two empty strings first and true fourth, plus a
        // trigger that starts at the current UTC time, repeats every 1 day and has no days of week
        // chosen. Only the settings object differs, for example 30 days of retention for
        // LogCleanupJob or a range of length 7 starting at 0 for ExchangeJob. Any other jobType
        // value throws ArgumentOutOfRangeException.
        return jobType switch
        {
            AutomaticBackgroundJobType.ExchangeJob => new ExchangeJobDto(
                0,
                "",
                "",
                true,
                new ExchangeCalendarSynchronisationJobSettings
                {
                    SynchronisationRangeLength = 7,
                    SynchronisationRangeStart = 0,
                    BodyFormat = "",
                    SubjectFormat = "",
                    CalendarName = "",
                    EmailDomain = "",
                    DepartmentIds = [],
                },
                new TriggerSettings
                {
                    DaysOfWeek = [],
                    Start = DateTime.UtcNow,
                    StartIsInUtc = true,
                    Interval = 1,
                    IntervalUnit = TriggerIntervalUnit.Day,
                },
                DateTime.MinValue,
                0,
                DateTime.MinValue,
                0),
            AutomaticBackgroundJobType.LogCleanupJob => new LogCleanupJobDto(
                0,
                "",
                "",
                true,
                new LogCleanupJobSettings
                {
                    RetentionTimeInDays = 30,
                },
                new TriggerSettings
                {
                    DaysOfWeek = [],
                    Start = DateTime.UtcNow,
                    StartIsInUtc = true,
                    Interval = 1,
                    IntervalUnit = TriggerIntervalUnit.Day,
                },
                DateTime.MinValue,
                0,
                DateTime.MinValue,
                0),
            AutomaticBackgroundJobType.ScheduleDataImport => new ScheduleDataImportJobDto(
                0,
                "",
                "",
                true,
                new ScheduleDataImportJobSettings(),
                new TriggerSettings
                {
                    DaysOfWeek = [],
                    Start = DateTime.UtcNow,
                    StartIsInUtc = true,
                    Interval = 1,
                    IntervalUnit = TriggerIntervalUnit.Day,
                },
                null),
            AutomaticBackgroundJobType.ScheduleExport => new ScheduleExportJobDto(
                0,
                "",
                "",
                true,
                new ScheduleExportSettings(),
                new TriggerSettings
                {
                    DaysOfWeek = [],
                    Start = DateTime.UtcNow,
                    StartIsInUtc = true,
                    Interval = 1,
                    IntervalUnit = TriggerIntervalUnit.Day,
                },
                null),
            _ => throw new ArgumentOutOfRangeException(nameof(jobType)),
        };
    }

    [HttpPost("update")]
    public async Task Update(JobDto request)
    {
        // Update and the other POST actions that return a plain Task send no body, so a completed
        // call yields an empty success response.
        await service.Update(request);
    }

    [HttpPost("create")]
    public async Task<Job> Create(JobDto request)
    {
        // Unlike the read actions, this returns the service's Job model as it is rather than a
        // mapped DTO.
        return await service.Create(request);
    }

    [HttpPost("delete")]
    public async Task Delete(DeleteJobDto request)
    {
        await service.Delete(request);
    }

    [HttpPost("trigger-once")]
    public async Task TriggerOnce(TriggerJobDto request)
    {
        await service.TriggerOnce(request);
    }

    [HttpPost("activate")]
    public async Task Activate(ActivateJobDto request)
    {
        await service.Activate(request);
    }

    [HttpPost("deactivate")]
    public async Task Deactivate(DeactivateJobDto request)
    {
        await service.Deactivate(request);
    }
}
