using Common.Logging.Simple;
using Jalbeno.Core.Jobs;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.Dispo.Import;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Dispo;

/// <summary>
/// The schedule data import job as the program's background job runs it (the job agent's runner with its switch):
/// without a profile name, several stored profiles need one called "Standard".
/// </summary>
[Collection(nameof(TsEvtCollection))]
public class ScheduleDataImportJobTests : IClassFixture<DispoCastTestDatabase>
{
    public ScheduleDataImportJobTests(DispoCastTestDatabase db) => ts_evt.aktConnection = db.Connection;

    [Fact]
    public void SeveralProfilesWithoutStandardImportNothing()
    {
        foreach (var name in new[] { "Oper", "Ballett" })
            ts_DataSetting_C.SetGlobalSetting("ScheduleDataImport", name, new ScheduleDataImportSettings { ScheduleDataImportProviderId = "none" });
        var logs = new CapturingLoggerFactoryAdapter();
        var log = logs.GetLogger("job");

        new JobRunnerService(log, [new ScheduleDataImportJob(new ScheduleDataImportController(), new ScheduleDataImportManager([]), log)]).RunJobs(["--scheduledataimport"]);

        Assert.Equal(["Could not find default Profile with name Standard."], logs.LoggerEvents.Select(e => e.RenderedMessage));
    }
}
