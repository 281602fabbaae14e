/*
 * Runs stored plan exports through the running server's HTTP routes and checks the output they
 * produce. For each test, SeedAsync creates a tagged season with two productions and three
 * performances, an API user named after the tag, and one CSV and one XML export. Tests then either
 * fetch an export through the API-key route, which answers with a zip, or store and trigger a
 * ScheduleExport job and poll for the file it writes to the temp folder. Several tests change
 * stored export settings straight in the database and call ts_evt.ClearCache so the legacy layer
 * reads the changed data. CreateExportJobAsync is shared with the FTP upload test in this
 * namespace.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using Jalbeno.Core.Security;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Tests.Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Export;

/// <summary>Stored exports (PlanExports) listed and run through the program's export routes.</summary>
[Collection(ServerFactory.Collection)]
public class ExportServerTests(ServerFactory factory)
{
    [Fact]
    public async Task StoredCsvAndXmlExportsAreListedAndAnswerTheSeasonsProductionsAndActivities()
    {
        // The tag prefixes every seeded name, so the listing and the exports can be matched to
        // this run despite other data in the database.
        var tag = "exp-" + Guid.NewGuid().ToString("N")[..8];
        var (titles, activityIds, _) = await SeedAsync(tag);
        // EnsureUserAsync provides the account that fake-login signs in with an empty password;
        // the listing call below runs on this signed-in client.
        await factory.EnsureUserAsync();
        var client = factory.CreateClient();
        (await client.PostAsJsonAsync("api/account/fake-login", new { userName = ServerFactory.UserName, password = "" })).EnsureSuccessStatusCode();

        var listed = await client.GetFromJsonAsync<JsonArray>("api/ScheduleExport/GetSimpleScheduleExports");
        // Each listed item is turned into its JSON text, so the tag can be found in it without
        // depending on the item's fields.
        var names = listed!.Select(n => n!.ToJsonString()).ToList();
        Assert.Contains(names, n => n.Contains(tag + " csv"));
        Assert.Contains(names, n => n.Contains(tag + " xml"));

        var api = factory.CreateClient();
        // The key is the seeded external service user's name and password joined by a colon; this
        // client carries no sign-in cookie.
        api.DefaultRequestHeaders.Add("X-API-Key", tag + ":secret");
        // Each tuple gives the export name suffix, the ending of the zip entry that holds the
        // activities and a pattern that marks an activity id there; for id 42 the CSV mark is a
        // line starting with "42", (quoted, then a comma) and the XML mark is ActivityId="42".
        foreach (var (name, activityFile, activityMark) in new[] { ("csv", "activities.csv", "\n\"{0}\","), ("xml", ".xml", "ActivityId=\"{0}\"") })
        {
            var response = await api.GetAsync($"_api/v2/ExportSchedules/GetExport?name={tag} {name}");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            using var zip = new ZipArchive(await response.Content.ReadAsStreamAsync());
            // All entries are read and joined so that each title may appear in any file of the
            // zip.
            var text = string.Concat(zip.Entries.Select(e => new StreamReader(e.Open()).ReadToEnd()));
            // Single requires exactly one entry with that ending and throws when there are none or
            // several.
            var activities = new StreamReader(zip.Entries.Single(e => e.Name.EndsWith(activityFile)).Open()).ReadToEnd();
            Assert.All(titles, t => Assert.Contains(t, text));
            Assert.All(activityIds, id => Assert.Contains(string.Format(activityMark, id), activities));
        }
        // A name that matches no stored export yields 404 rather than an empty zip.
        Assert.Equal(HttpStatusCode.NotFound, (await api.GetAsync($"_api/v2/ExportSchedules/GetExport?name={tag} none")).StatusCode);
    }

    [Fact]
    public async Task TheExportJobExportsOnlyTheStageTheStoredFilterSettingsSwitchOn()
    {
        // Carmen plays on a second stage; the XML export's stored settings (column ExtendedFilterSettings) select the first.
        var tag = "expstage-" + Guid.NewGuid().ToString("N")[..8];
        var (titles, activityIds, xmlExportId) = await SeedAsync(tag);
        // The job writes the XML export to the temp folder under the export's name, which is the
        // tag plus " xml", with a .xml ending.
        var file = Path.Combine(Path.GetTempPath(), tag + " xml.xml");
        var (client, jobId) = await CreateExportJobAsync(factory, tag, xmlExportId);
        // Triggers one run and polls for up to 60 seconds until the file exists and contains the
        // closing root tag, so a half-written file is not read; deleting it afterwards makes the
        // next Run wait for a fresh file.
        async Task<string> Run()
        {
            (await client.PostAsJsonAsync(JobRoute + "trigger-once", new { jobId })).EnsureSuccessStatusCode();
            for (var i = 0; i < 60 && !(File.Exists(file) && File.ReadAllText(file).Contains("</Jalbeno>")); i++) await Task.Delay(1000);
            var text = await File.ReadAllTextAsync(file);
            File.Delete(file);
            return text;
        }
        string settings;
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            // activityIds[2] is Carmen's performance, because the third seeded activity goes to
            // production index 1; IgnoreQueryFilters bypasses any global filters on Activities.
            var carmen = ctx.Activities.IgnoreQueryFilters().Single(a => a.ActivityId == activityIds[2]);
            var stored = new Jalbeno.Export.JalbenoExportProductionRootSettings();
            (stored.FilterSettings.UseStagesFilter, stored.FilterSettings.Stages) = (true, ["l:" + carmen.LocationId]);
            // The settings are serialized now but written to the export only after the unfiltered
            // run, so the first Run shows that without them all stages are exported.
            settings = Jalbeno.DataClasses.Global.Serialization.Serialize(stored);
            // Assigning a new Location moves only Carmen's performance to a second stage; the
            // other two performances keep the seed location.
            carmen.Location = new Location { Name = tag + " B", ShortName = tag + " B" };
            await ctx.SaveChangesAsync();
        }
        // Clears the legacy cache so that the export reads the new location.
        Jalbeno.DataClasses.Global.ts_evt.ClearCache();
        var all = await Run();
        Assert.All(titles, t => Assert.Contains(t, all));
        Assert.All(activityIds, id => Assert.Contains($"ActivityId=\"{id}\"", all));
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            ctx.Entry(ctx.PlanExports.Single(e => e.PlanExportId == xmlExportId)).Property("ExtendedFilterSettings").CurrentValue = settings;
            await ctx.SaveChangesAsync();
        }
        // With the stored stage filter, only activities 0 and 1 (Tosca on the seed stage) are
        // written, and Carmen's activity 2 on stage B is left out.
        var stageA = await Run();
        Assert.Contains($"ActivityId=\"{activityIds[0]}\"", stageA);
        Assert.Contains($"ActivityId=\"{activityIds[1]}\"", stageA);
        Assert.DoesNotContain($"ActivityId=\"{activityIds[2]}\"", stageA);
        (await client.PostAsJsonAsync(JobRoute + "delete", new { jobId })).EnsureSuccessStatusCode();
    }

    /// <summary>
    /// Base route of the background job endpoints; trigger-once and delete are appended to it as
    /// well as create.
    /// </summary>
    internal const string JobRoute = "api/AutomaticBackgroundJobDefinitions/";

    /// <summary>Signs in and stores a ScheduleExport job of the stored export, run in the name of a job manager.</summary>
    internal static async Task<(HttpClient Client, int JobId)> CreateExportJobAsync(ServerFactory factory, string tag, int exportId)
    {
        // The returned user id becomes the job's userId, so the job runs in the name of a user
        // with the JobManagement role.
        var userId = await factory.EnsureUserInRolesAsync("JobManagement");
        var client = factory.CreateClient();
        (await client.PostAsJsonAsync("api/account/fake-login", new { userName = ServerFactory.UserName, password = "" })).EnsureSuccessStatusCode();
        // The server supplies the template for a ScheduleExport job; only the name and the
        // settings (run user and stored export id) are filled in before it is created.
        var job = await client.GetFromJsonAsync<JsonObject>(JobRoute + "get-new-job-template?jobType=ScheduleExport");
        job!["name"] = tag;
        job["settings"] = new JsonObject { ["userId"] = userId, ["exportScheduleId"] = exportId };
        // The create response carries the new job's id, which the callers need to trigger and
        // later delete the job.
        return (client, (int)(await (await client.PostAsJsonAsync(JobRoute + "create", job)).Content.ReadFromJsonAsync<JsonObject>())!["jobId"]!);
    }

    [Fact]
    public async Task TheXmlExportWritesEachProductionOnceWithTheDefaultCastTheCsvExportNames()
    {
        var tag = "expcast-" + Guid.NewGuid().ToString("N")[..8];
        var (_, activityIds, _) = await SeedAsync(tag);
        int[] productionIds;
        int personId, roleId;
        using (var scope = factory.Services.CreateScope())
        {
            // Tosca gets a time-flow entry, Carmen none; Carmen's published role has a first basic cast; both exports write casts.
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            // Ordered by id for a fixed order; the test uses the first as Tosca and the second as
            // Carmen, matching the comment above.
            var productions = ctx.Productions.Where(p => p.Title.StartsWith(tag)).OrderBy(p => p.ProductionId).ToList();
            productionIds = productions.Select(p => p.ProductionId).ToArray();
            var person = new Person { FirstName = "Bea", LastName = tag, KeyName = tag, MatchCode = tag, CompanyName = "", OwnerGroupId = productions[1].OwnerGroupId };
            var role = new Role { Production = productions[1], Name = tag, PresseSort = 1, RoleType = new RoleType { Name = tag, RoleTypeCategory = new RoleTypeCategory { Name = tag } },
                OwnerGroupId = productions[1].OwnerGroupId };
            // UnderstudyPosition 1 is what the XML below reports as UnderstudyRank="1", and the
            // time-flow entry is for the first production only.
            ctx.AddRange(new ProductionTimeFlow { ProductionId = productionIds[0] }, new BasicCast { Role = role, Person = person, UnderstudyPosition = 1 });
            // Casts are written only where ExportCastData is set, so both tagged exports get it.
            foreach (var export in ctx.PlanExports.Where(e => e.PlanExportBez.StartsWith(tag))) export.ExportCastData = true;
            await ctx.SaveChangesAsync();
            (personId, roleId) = (person.PersonId, role.RoleId);
        }
        var api = factory.CreateClient();
        api.DefaultRequestHeaders.Add("X-API-Key", tag + ":secret");
        async Task<string> Export(string name, string file)
        {
            using var zip = new ZipArchive(await (await api.GetAsync($"_api/v2/ExportSchedules/GetExport?name={tag} {name}")).EnsureSuccessStatusCode().Content.ReadAsStreamAsync());
            return new StreamReader(zip.Entries.Single(e => e.Name.EndsWith(file)).Open()).ReadToEnd();
        }
        var xml = await Export("xml", ".xml");
        // Splitting on the mark gives one more piece than there are occurrences; for example, two
        // occurrences give three pieces and a count of 2.
        int Count(string mark) => xml.Split(mark).Length - 1;
        // Each production and each activity must appear exactly once, so neither a time-flow entry
        // nor cast data may write a production twice.
        Assert.All(productionIds, id => Assert.Equal(1, Count($"<Production ProductionId=\"{id}\"")));
        Assert.All(activityIds, id => Assert.Equal(1, Count($"ActivityId=\"{id}\"")));
        // The default cast is written with position 0, rank 1 from UnderstudyPosition, and the
        // seeded person's id.
        Assert.Contains($"<DefaultCast Position=\"0\" UnderstudyRank=\"1\" PersonId=\"{personId}\"", xml);
        // The CSV basic-cast file must contain the quoted role id followed directly by the quoted
        // person id.
        Assert.Contains($"\"{roleId}\",\"{personId}\"", await Export("csv", "basiccasts.csv"));
    }

    [Fact]
    public async Task TheOlderXmlExportsCloseTheirSettingsBeforeTheSeasons()
    {
        // XML v2.0 and v4.0 to v8.0 left Exportsettings open, so the seasons were written inside it.
        var tag = "expset-" + Guid.NewGuid().ToString("N")[..8];
        var (titles, _, xmlExportId) = await SeedAsync(tag);
        var api = factory.CreateClient();
        api.DefaultRequestHeaders.Add("X-API-Key", tag + ":secret");
        // Each pass switches the same stored export to another version through ExportClass and
        // then fetches it again.
        foreach (var version in new[] { "2.0", "4.0", "5.0", "6.0", "7.0", "8.0" })
        {
            using (var scope = factory.Services.CreateScope())
            {
                var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
                ctx.PlanExports.Single(e => e.PlanExportId == xmlExportId).ExportClass = "Jalbeno XML v" + version;
                await ctx.SaveChangesAsync();
            }
            using var zip = new ZipArchive(await (await api.GetAsync($"_api/v2/ExportSchedules/GetExport?name={tag} xml")).EnsureSuccessStatusCode().Content.ReadAsStreamAsync());
            var root = XDocument.Load(zip.Entries.Single(e => e.Name.EndsWith(".xml")).Open()).Root!;
            // Exportsettings must hold exactly these three children in this order, so a Seasons
            // element nested inside it fails the check.
            Assert.Equal(["Start-Date", "End-Date", "WithCast"], root.Element("Exportsettings")!.Elements().Select(e => e.Name.LocalName));
            // Element finds only direct children, so Seasons has to sit beside Exportsettings
            // under the root; titles[0] is the Tosca title from SeedAsync.
            Assert.Contains(titles[0], root.Element("Seasons")!.ToString());
        }
    }

    [Fact]
    public async Task TheXmlExportV11WritesTheMainPagePersonFieldsOfItsPersonsUnderTheirCodesWithoutSpaces()
    {
        // v11 named the element by the field code as stored; a code with a space is no XML name, so the export aborted.
        var tag = "exppf-" + Guid.NewGuid().ToString("N")[..8];
        var (_, _, xmlExportId) = await SeedAsync(tag);
        var file = Path.Combine(Path.GetTempPath(), tag + " xml.xml");
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            var production = ctx.Productions.Where(p => p.Title.StartsWith(tag)).OrderBy(p => p.ProductionId).First();
            var person = new Person { FirstName = "Bea", LastName = tag, KeyName = tag, MatchCode = tag, CompanyName = "", OwnerGroupId = production.OwnerGroupId };
            var role = new Role { Production = production, Name = tag, PresseSort = 1, RoleType = new RoleType { Name = tag, RoleTypeCategory = new RoleTypeCategory { Name = tag } },
                OwnerGroupId = production.OwnerGroupId };
            // The field code contains a space, and the assertion below expects the element name
            // with that space removed, for example "Stage x" written as <Stagex>.
            var field = new PersonField { Name = tag, Code = "Stage " + tag, DataType = Jalbeno.DataClasses.FieldDataType.Text, Lm = DateTime.Now, Lc = DateTime.Now };
            ctx.AddRange(new BasicCast { Role = role, Person = person, UnderstudyPosition = 1 },
                new PersonFieldData { Person = person, PersonField = field, TextValue = "Bea on stage", Lm = DateTime.Now, Lc = DateTime.Now });
            var export = ctx.PlanExports.Single(e => e.PlanExportId == xmlExportId);
            (export.ExportClass, export.ExportCastData) = ("Jalbeno XML v11.0RC", true);
            var stored = new Jalbeno.Export.JalbenoExportProductionRootSettings();
            // ExportPersonList switches on the person list in the stored extended settings, where
            // the person's field values are written.
            stored.DataSettings.ExportPersonList = true;
            ctx.Entry(export).Property("ExtendedFilterSettings").CurrentValue = Jalbeno.DataClasses.Global.Serialization.Serialize(stored);
            await ctx.SaveChangesAsync();
        }
        Jalbeno.DataClasses.Global.ts_evt.ClearCache();
        var (client, jobId) = await CreateExportJobAsync(factory, tag, xmlExportId);
        (await client.PostAsJsonAsync(JobRoute + "trigger-once", new { jobId })).EnsureSuccessStatusCode();
        // Same wait as Run above: up to 60 seconds until the file holds the closing root tag.
        for (var i = 0; i < 60 && !(File.Exists(file) && File.ReadAllText(file).Contains("</Jalbeno>")); i++) await Task.Delay(1000);
        var xml = await File.ReadAllTextAsync(file);
        File.Delete(file);
        Assert.Contains($"<Stage{tag}>Bea on stage</Stage{tag}>", xml);
        (await client.PostAsJsonAsync(JobRoute + "delete", new { jobId })).EnsureSuccessStatusCode();
    }

    /// <summary>A season, two productions played in it with three public performances, an API user and two stored exports.</summary>
    private async Task<(string[] Titles, int[] ActivityIds, int XmlExportId)> SeedAsync(string tag)
    {
        using var scope = factory.Services.CreateScope();
        var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
        // Next(0, 9) returns 0 to 8, so the season year differs between runs and stays far from
        // real data.
        var year = 2090 + Random.Shared.Next(0, 9);
        var status = new ActivityStatus { Name = tag, PrintName = tag };
        var castStatus = new CastStatus { Name = tag };
        var type = new ActivityType { Name = tag, ShortName = tag, Category = ActivityTypeCategory.Performance };
        var location = new Location { Name = tag, ShortName = tag };
        var variant = new Variant { Code = tag, VariantName = tag, StartDate = new DateOnly(2000, 1, 1), EndDate = new DateOnly(2100, 1, 1) };
        var genre = new Genre { Name = tag, MainGenre = new MainGenre { Name = tag } };
        var section = new DailyScheduleSection { Name = tag };
        var season = new Season { Name = tag, StartDate = new DateOnly(year, 8, 1), EndDate = new DateOnly(year + 1, 7, 31) };
        ctx.AddRange(status, castStatus, type, location, variant, genre, section, season);
        // Saved first so that the status and cast status ids exist before the owner group refers
        // to them as its defaults.
        await ctx.SaveChangesAsync();
        var group = new OwnerGroup { Name = tag, DefaultActivityStatusId = status.ActivityStatusId, DefaultPerformanceCastStatusId = castStatus.CastStatusId };
        ctx.Add(group);
        // The group's id is needed for the productions' OwnerGroupId, so it is saved in a separate
        // step.
        await ctx.SaveChangesAsync();
        var productions = new[] { tag + " Tosca", tag + " Carmen" }.Select(t => new Production
            { Title = t, OriginalTitle = t, GenreId = genre.GenreId, DailyScheduleRehearsalSectionId = section.DailyScheduleSectionId, OwnerGroupId = group.OwnerGroupId }).ToArray();
        ctx.AddRange(productions);
        // Saving assigns the production ids that the season links and the activities below refer
        // to.
        await ctx.SaveChangesAsync();
        ctx.AddRange(productions.Select(p => new ProductionInSeason { ProductionId = p.ProductionId, SeasonId = season.SeasonId }));
        // The dates come from the second item of each tuple (days 10, 12 and 11 of the month), and
        // Zip pairs them with production indexes 0, 0 and 1, giving Tosca two performances and
        // Carmen one, each from 19:30 to 22:00.
        var activities = new[] { (0, 10), (0, 12), (1, 11) }.Select(a => new DateOnly(year, 10, a.Item2)).Zip(new[] { 0, 0, 1 }, (date, p) => new Activity
        {
            ProductionId = productions[p].ProductionId, ActivityTypeId = type.ActivityTypeId, ActivityStatusId = status.ActivityStatusId,
            LocationId = location.LocationId, VariantId = variant.VariantId, Date = date,
            StartTime = date.ToDateTime(new TimeOnly(19, 30)), EndTime = date.ToDateTime(new TimeOnly(22, 0)),
        }).ToArray();
        ctx.AddRange(activities);
        // The user name is the tag and the password hash is made from the same password that the
        // tests' X-API-Key header carries after the colon.
        ctx.Add(new User
        {
            UserName = tag, UserType = UserType.ExternalServiceUser, PasswordHash = PasswordHash.CreateHash("secret"),
            TreePath = "", Note = "", ResetPasswordToken = "", Lc = DateTime.Now, Lm = DateTime.Now,
        });
        // The export period spans three months around the performances' month, so all three
        // activities fall inside it.
        var exports = new[] { ("csv", "Jalbeno - CSV v2.2"), ("xml", "Jalbeno XML v12.0") }.Select(e => new PlanExport
        {
            PlanExportBez = tag + " " + e.Item1, ExportClass = e.Item2, ValueSeparator = ";",
            ExportPeriodStart = new DateOnly(year, 9, 1), ExportPeriodEnd = new DateOnly(year, 11, 30),
        }).ToArray();
        ctx.AddRange(exports);
        await ctx.SaveChangesAsync();
        // The legacy layer keeps its master data (seasons, ...) cached, as after a change through /clearCache.
        Jalbeno.DataClasses.Global.ts_evt.ClearCache();
        // exports[1] is the XML export, whose id the tests use to change its settings or create
        // jobs for it.
        return (productions.Select(p => p.Title).ToArray(), activities.Select(a => a.ActivityId).ToArray(), exports[1].PlanExportId);
    }
}
