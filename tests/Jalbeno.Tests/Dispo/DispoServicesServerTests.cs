/*
 * Starts the program through the shared ServerFactory and checks two things: that the dependency
 * container resolves the cast and activity service interfaces to their concrete classes, and that
 * a schedule data import job goes through its whole life cycle over HTTP, from template and
 * creation through reading back, activation and deactivation to deletion.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Jalbeno.Core.Interfaces;
using Jalbeno.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Dispo;

/// <summary>What the started program takes from 011: the cast and activity services, the schedule data import job.</summary>
[Collection(ServerFactory.Collection)]
public class DispoServicesServerTests(ServerFactory factory)
{
    [Fact]
    public void CastAndActivityServicesResolve()
    {
        // A scope is opened so scoped registrations can be resolved; GetRequiredService throws for
        // a missing service, failing the test before the type check.
        using var scope = factory.Services.CreateScope();

        Assert.IsType<Jalbeno.Dispo.Cast.CastService>(scope.ServiceProvider.GetRequiredService<ICastService>());
        Assert.IsType<Jalbeno.Dispo.Activities.ActivityService>(scope.ServiceProvider.GetRequiredService<IActivityService>());
    }

    [Fact]
    public async Task AScheduleDataImportJobIsDefinedActivatedAndDeleted()
    {
        const string route = "api/AutomaticBackgroundJobDefinitions/";
        await factory.EnsureUserInRolesAsync("JobManagement");
        var client = factory.CreateClient();
        (await client.PostAsJsonAsync("api/account/fake-login", new { userName = ServerFactory.UserName, password = "" })).EnsureSuccessStatusCode();

        var job = await client.GetFromJsonAsync<JsonObject>(route + "get-new-job-template?jobType=ScheduleDataImport");
        // Eight hex characters of a new Guid keep the name apart from jobs left by other runs on
        // the same server.
        job!["name"] = "import-" + Guid.NewGuid().ToString("N")[..8];
        job["isActive"] = false;
        var jobId = (int)(await (await client.PostAsJsonAsync(route + "create", job)).Content.ReadFromJsonAsync<JsonObject>())!["jobId"]!;

        // The stored job comes back with System.Text.Json's "$type" discriminator, which has to
        // name the job class ScheduleDataImportJob.
        Assert.Equal("ScheduleDataImportJob", (string?)(await client.GetFromJsonAsync<JsonObject>(route + $"get-by-id?jobId={jobId}"))!["$type"]);
        (await client.PostAsJsonAsync(route + "activate", new { jobId })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync(route + "deactivate", new { jobId })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync(route + "delete", new { jobId })).EnsureSuccessStatusCode();
    }
}
