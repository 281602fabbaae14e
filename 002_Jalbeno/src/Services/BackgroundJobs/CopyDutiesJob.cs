/*
 * Adapts the duty copy job to the shared job runner by creating and running it with the injected
 * Common.Logging logger and settings service.
 */
using Common.Logging;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;

namespace Jalbeno.Services.BackgroundJobs;

/// <summary>
/// Hands the work to the duty copy job in Jalbeno.Perso.Jobs.
/// </summary>
class CopyDutiesJob : AbstractJobService<CopyDutiesJob>
{
    ILog log;
    ISettingsService settingsService;

    public CopyDutiesJob(ILog log, ISettingsService settingsService, ILogger<CopyDutiesJob> logger, JalbenoContext ctx) : base(logger, ctx)
    {
        this.log = log;
        this.settingsService = settingsService;
    }

    protected override async Task Run(Job job)
    {
        // The Job row is not passed on, and the call runs synchronously before Run's task
        // completes.
        new Jalbeno.Perso.Jobs.CopyDutiesJob(log, settingsService).Run();
    }
}
