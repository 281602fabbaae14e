/*
 * Adapts the Perso release-duties job to the background job framework. On each Run it builds that
 * job from the injected settings, log and duty-roster services. It then starts it with a single
 * switch argument, as a command-line invocation would. Its settings class carries no options.
 */
using Common.Logging;
using Microsoft.Extensions.Logging;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Framework.CommandLineParser.Arguments;
using Jalbeno.Perso.DMZGA;
using Jalbeno.Perso.DutyRosterRelease;

namespace Jalbeno.Services.BackgroundJobs;

public class ReleaseDutiesJob: AbstractJobService<ReleaseDutiesJob>
{
    private readonly ILog log;
    private readonly ISettingsService settingsService;
    private readonly IDutyRosterReleaseService dutyRosterReleaseService;

    public ReleaseDutiesJob(ILog log, ISettingsService settingsService, IDutyRosterReleaseService dutyRosterReleaseService, ILogger<ReleaseDutiesJob> logger, JalbenoContext ctx) : base(logger, ctx)
    {
        this.log = log;
        this.settingsService = settingsService;
        this.dutyRosterReleaseService = dutyRosterReleaseService;
    }

    protected override async Task Run(Job job)
    {
        // A fresh instance is created on every run, so no state carries over between executions.
        var releaseDutiesJob = new Jalbeno.Perso.Jobs.ReleaseDutiesJob(settingsService, log, dutyRosterReleaseService);

        // The switch named releaseduties, set to true, selects the release action.
        releaseDutiesJob.Run(new List<Argument>()
        {
            new Jalbeno.Framework.CommandLineParser.Arguments.SwitchArgument(' ', "releaseduties", true)
        }) ;
    }
}

/// <summary>
/// Declares no properties, so this job has nothing to configure.
/// </summary>
public class ReleaseDutiesJobSettings
{
    
}
