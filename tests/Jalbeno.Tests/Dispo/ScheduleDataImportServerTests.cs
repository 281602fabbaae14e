/*
 * Drives the schedule data import job end to end on the running server. Each test grants the user
 * job-management and configuring roles, logs in, seeds fresh master data through the EF context,
 * writes an EVIS XML file into a temporary folder and stores a "Standard" profile as a global
 * setting. Jobs are created from the server's template and run with trigger-once; as the job runs
 * apart from the request, TriggerAsync polls a condition on files, activities or captured log
 * lines. The first test swaps the static Serilog logger to read the job's messages and restores it
 * afterwards.
 */
using System.Collections.Concurrent;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses;
using Jalbeno.Core.Import;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Dispo.Import;
using Jalbeno.Tests.Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using Log = Serilog.Log;
using Serilog.Core;
using Serilog.Events;
using Xunit;

namespace Jalbeno.Tests.Dispo;

/// <summary>
/// The schedule data import job through api/AutomaticBackgroundJobDefinitions: it imports an EVIS file of
/// the profile "Standard" in the name of its settings' user, and the import's own messages reach the server's log.
/// </summary>
[Collection(ServerFactory.Collection)]
public class ScheduleDataImportServerTests(ServerFactory factory)
{
    private const string Route = "api/AutomaticBackgroundJobDefinitions/";

    [Fact]
    public async Task TheImportJobImportsTheEvisFileAsAConfiguringUserAndLogsWhyItDoesNot()
    {
        // The returned user id goes into the import job's settings as the user it imports for.
        var userId = await factory.EnsureUserInRolesAsync("JobManagement", "Konfigurieren");
        var client = factory.CreateClient();
        (await client.PostAsJsonAsync("api/account/fake-login", new { userName = ServerFactory.UserName, password = "" })).EnsureSuccessStatusCode();
        // Fresh seed rows per test, so the entries' room, type and production ids are the ones
        // this run created.
        var seed = await SeedAsync();
        var folder = Directory.CreateTempSubdirectory("evis-").FullName;
        // Only the "in" folder is created; "done" is just a path, so the check after the first run
        // passes only if the move created it.
        var (source, done) = (Directory.CreateDirectory(Path.Combine(folder, "in")).FullName, Path.Combine(folder, "done"));
        // Two entities differing in id and day (10 and 12 of the tenth month of the seed year);
        // start and end carry only a clock time on a fixed day, and the room and status ids point
        // at the seeded rows.
        var entries = new[] { ("EV-1", 10), ("EV-2", 12) }.Select(e => $"""
            <Entity><ID>{e.Item1}</ID><ev_project_name>Tosca</ev_project_name><ev_project_worktitel/><date>{e.Item2}.10.{seed.Year} 00:00:00</date>
            <time_start>01.01.1900 19:30:00</time_start><time_end>01.01.1900 22:00:00</time_end><ev_rooms_jalbeno_ID>{seed.LocationId}</ev_rooms_jalbeno_ID>
            <activity_status_jalbeno_ID>{seed.TypeId}</activity_status_jalbeno_ID><booking_status_jalbeno_ID>10</booking_status_jalbeno_ID><note/></Entity>
            """);
        // The list descriptor's sizes, 2 and 2, match the two entities.
        var file = $"""
            <EntityContainer><ListDescriptor><FullSize>2</FullSize><CurrentSize>2</CurrentSize><Offset>0</Offset><Limit>100</Limit></ListDescriptor>
            <Entities>{string.Concat(entries)}</Entities></EntityContainer>
            """;
        await File.WriteAllTextAsync(Path.Combine(source, "evis.xml"), file);
        // The profile points at the source folder, moves each imported file to "done" and imports
        // through the EVIS provider into the seeded production.
        ts_DataSetting_C.SetGlobalSetting("ScheduleDataImport", "Standard", new ScheduleDataImportSettings
        {
            SourceDirectory = source, AfterImportAction = FileAction.MoveFile, MoveFileTargetFolder = done,
            ScheduleDataImportProviderId = EvisScheduleDataImportProvider.ImportProviderId,
            ScheduleDataImportProviderSettings = new EvisScheduleDataImportProviderSettings { ProductionId = seed.ProductionId },
        });
        // The server's log, with a copy of each message for the test.
        var serverLog = Log.Logger;
        // A concurrent bag, since the sink is written from the server's threads while the test
        // reads it.
        var logged = new Lines();
        // The new logger passes each event on to the previous one and copies its text into the
        // bag.
        Log.Logger = new LoggerConfiguration().WriteTo.Logger(serverLog).WriteTo.Sink(logged).CreateLogger();
        try
        {
            var importer = await CreateJobAsync(client, userId);
            // Done when the file has left the source folder and both entities exist as activities
            // of the seeded production.
            await TriggerAsync(client, importer, async () => Directory.GetFiles(source).Length == 0 && (await ActivitiesAsync(seed.ProductionId)).Count == 2);
            Assert.Contains(Directory.GetFiles(done), f => Path.GetFileName(f).StartsWith("evis"));
            // The same file again (under another name: a move's time stamp is to the second) updates the two activities:
            // each has its day, its title and its EVIS id.
            await File.WriteAllTextAsync(Path.Combine(source, "evis-again.xml"), file);
            // The count is already 2, so only the emptied source folder shows that the second run
            // finished.
            await TriggerAsync(client, importer, () => Task.FromResult(Directory.GetFiles(source).Length == 0));
            // Order sorts the tuples by EVIS id first, so EV-1 precedes EV-2; each keeps its own
            // day, and the project name lands in ArtisticNote.
            Assert.Equal([("EV-1", new DateOnly(seed.Year, 10, 10), "Tosca"), ("EV-2", new DateOnly(seed.Year, 10, 12), "Tosca")],
                (await ActivitiesAsync(seed.ProductionId)).Select(a => (a.ActivityDetail?.ExternalAcitivityId, a.Date, a.ArtisticNote)).Order());

            // The template's settings name no user.
            var refused = await CreateJobAsync(client, null);
            // The refused job is observed only through its log line in the bag.
            await TriggerAsync(client, refused, () => Task.FromResult(logged.Contains("Import canceled because User has not enough permissions.")));

            // With the Standard profile deleted, the first job finds no profile at all and logs
            // the message awaited below.
            ts_DataSetting_C.DeleteSetting("ScheduleDataImport", "Standard");
            await TriggerAsync(client, importer, () => Task.FromResult(logged.Contains("There are now profiles found.")));
            foreach (var jobId in new[] { importer, refused })
                (await client.PostAsJsonAsync(Route + "delete", new { jobId })).EnsureSuccessStatusCode();
        }
        finally
        {
            // Restored even when an assertion fails, so later tests in the collection log through
            // the server's own logger again.
            Log.Logger = serverLog;
            // Removes the folder recursively, with the in and done folders and any file left in
            // them.
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public async Task TheImportJobImportsEntitiesWithoutTheOptionalWorkTitleOrNote()
    {
        var userId = await factory.EnsureUserInRolesAsync("JobManagement", "Konfigurieren");
        var client = factory.CreateClient();
        (await client.PostAsJsonAsync("api/account/fake-login", new { userName = ServerFactory.UserName, password = "" })).EnsureSuccessStatusCode();
        var seed = await SeedAsync();
        // Here the temporary folder itself is the source and imported files are deleted, so no
        // done folder is needed.
        var source = Directory.CreateTempSubdirectory("evis-").FullName;
        // Only EV-1 has a work title, and no entity has a note.
        var entries = new[] { ("EV-1", "<ev_project_worktitel/>", 10), ("EV-2", "", 12) }.Select(e => $"""
            <Entity><ID>{e.Item1}</ID><ev_project_name>Tosca</ev_project_name>{e.Item2}<date>{e.Item3}.10.{seed.Year} 00:00:00</date>
            <time_start>01.01.1900 19:30:00</time_start><time_end>01.01.1900 22:00:00</time_end><ev_rooms_jalbeno_ID>{seed.LocationId}</ev_rooms_jalbeno_ID>
            <activity_status_jalbeno_ID>{seed.TypeId}</activity_status_jalbeno_ID><booking_status_jalbeno_ID>10</booking_status_jalbeno_ID></Entity>
            """);
        await File.WriteAllTextAsync(Path.Combine(source, "evis.xml"), $"""
            <EntityContainer><ListDescriptor><FullSize>2</FullSize><CurrentSize>2</CurrentSize><Offset>0</Offset><Limit>100</Limit></ListDescriptor>
            <Entities>{string.Concat(entries)}</Entities></EntityContainer>
            """);
        ts_DataSetting_C.SetGlobalSetting("ScheduleDataImport", "Standard", new ScheduleDataImportSettings
        {
            SourceDirectory = source, AfterImportAction = FileAction.DeleteFile,
            ScheduleDataImportProviderId = EvisScheduleDataImportProvider.ImportProviderId,
            ScheduleDataImportProviderSettings = new EvisScheduleDataImportProviderSettings { ProductionId = seed.ProductionId },
        });
        try
        {
            var importer = await CreateJobAsync(client, userId);
            // Two activities show that both entities were read despite their missing elements.
            await TriggerAsync(client, importer, async () => (await ActivitiesAsync(seed.ProductionId)).Count == 2);
            (await client.PostAsJsonAsync(Route + "delete", new { jobId = importer })).EnsureSuccessStatusCode();
        }
        finally
        {
            // Removed in finally, so a failing run leaves no Standard setting for later tests.
            ts_DataSetting_C.DeleteSetting("ScheduleDataImport", "Standard");
            Directory.Delete(source, true);
        }
    }

    /// <summary>
    /// Takes the server's job template, gives it a unique name and, when a user id is given, sets
    /// it as settings.userId; with null the template's settings stay as they are. Returns the id
    /// the create call reports.
    /// </summary>
    private static async Task<int> CreateJobAsync(HttpClient client, int? userId)
    {
        var job = await client.GetFromJsonAsync<JsonObject>(Route + "get-new-job-template?jobType=ScheduleDataImport");
        job!["name"] = "import-" + Guid.NewGuid().ToString("N")[..8];
        if (userId != null) job["settings"]!["userId"] = userId;
        return (int)(await (await client.PostAsJsonAsync(Route + "create", job)).Content.ReadFromJsonAsync<JsonObject>())!["jobId"]!;
    }

    /// <summary>Runs the job once and waits (a minute at most) until what it should do is done.</summary>
    private static async Task TriggerAsync(HttpClient client, int jobId, Func<Task<bool>> done)
    {
        (await client.PostAsJsonAsync(Route + "trigger-once", new { jobId })).EnsureSuccessStatusCode();
        // Checks before each one-second pause, at most 60 times; the final assert re-evaluates the
        // condition, so a timeout fails as an assertion.
        for (var i = 0; i < 60 && !await done(); i++) await Task.Delay(1000);
        Assert.True(await done());
    }

    /// <summary>
    /// Each call opens its own scope and context, so the query reads what the job wrote, not
    /// tracked entities; query filters are ignored so none hides an activity, and ActivityDetail is
    /// loaded for the EVIS id.
    /// </summary>
    private async Task<List<Activity>> ActivitiesAsync(int productionId)
    {
        using var scope = factory.Services.CreateScope();
        return await scope.ServiceProvider.GetRequiredService<JalbenoContext>().Activities.IgnoreQueryFilters().Include(a => a.ActivityDetail)
            .Where(a => a.ProductionId == productionId).ToListAsync();
    }

    /// <summary>A season, a stage, an activity type, a normal status and the production the EVIS entries are imported into.</summary>
    private async Task<(int ProductionId, int LocationId, int TypeId, int Year)> SeedAsync()
    {
        using var scope = factory.Services.CreateScope();
        var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
        var tag = "evis-" + Guid.NewGuid().ToString("N")[..8];
        // Next(0, 9) yields 0 to 8, so the year lies between 2080 and 2088; with the random tag it
        // keeps each run's rows apart.
        var year = 2080 + Random.Shared.Next(0, 9);
        var location = new Location { Name = tag, ShortName = tag };
        var type = new ActivityType { Name = tag, ShortName = tag, Category = ActivityTypeCategory.Performance };
        var section = new DailyScheduleSection { Name = tag };
        var genre = new Genre { Name = tag, MainGenre = new MainGenre { Name = tag } };
        // The season runs from the seed year into the next and covers the entries' days; the
        // status is of the normal type.
        ctx.AddRange(location, type, section, genre, new Season { Name = tag, StartDate = new DateOnly(year, 8, 1), EndDate = new DateOnly(year + 1, 7, 31) },
            new ActivityStatus { Name = tag, PrintName = tag, StatusType = ts_AuffStatus.normal });
        // This first save gives genre and section their ids, which the production below needs.
        await ctx.SaveChangesAsync();
        var production = new Production { Title = tag, OriginalTitle = tag, GenreId = genre.GenreId, DailyScheduleRehearsalSectionId = section.DailyScheduleSectionId, OwnerGroupId = -1 };
        ctx.Add(production);
        await ctx.SaveChangesAsync();
        // The legacy layer keeps its master data (seasons, stages, ...) cached, as after a change through /clearCache.
        Jalbeno.DataClasses.Global.ts_evt.ClearCache();
        return (production.ProductionId, location.LocationId, type.ActivityTypeId, year);
    }

    /// <summary>
    /// Holds each event's rendered text; Contains on the bag is what the polling conditions call.
    /// </summary>
    private sealed class Lines : ConcurrentBag<string>, ILogEventSink
    {
        public void Emit(LogEvent logEvent) => Add(logEvent.RenderMessage());
    }
}
