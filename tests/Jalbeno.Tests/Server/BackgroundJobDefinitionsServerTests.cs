/*
 * Runs a log clean-up job through the background-job definition routes, from creation to deletion.
 * The test grants the shared test user the JobManagement role, signs in, and writes two log rows
 * tagged with a unique marker, one 40 days old and one new. It builds an inactive job from the
 * server's template, creates it, finds it in the list and by id, activates it and triggers a
 * single run. It polls until only the new row is left, then deactivates and deletes the job, and
 * checks that an unknown job type is refused with 400.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Server;

/// <summary>A log clean-up job through api/AutomaticBackgroundJobDefinitions, run by the program's Hangfire.</summary>
[Collection(ServerFactory.Collection)]
public class BackgroundJobDefinitionsServerTests(ServerFactory factory)
{
    private const string Route = "api/AutomaticBackgroundJobDefinitions/";

    [Fact]
    public async Task ALogCleanupJobIsCreatedActivatedTriggeredOnceAndDeleted()
    {
        // The definition routes need this role, so it is granted before signing in.
        await factory.EnsureUserInRolesAsync("JobManagement");
        var client = factory.CreateClient();
        (await client.PostAsJsonAsync("api/account/fake-login", new { userName = ServerFactory.UserName, password = "" })).EnsureSuccessStatusCode();
        var marker = "cleanup-" + Guid.NewGuid().ToString("N")[..8];
        await WithContext(ctx =>
        {
            // The test expects the run to remove the 40-day-old row and keep the new one; the
            // shared marker lets the query below see only these two rows.
            ctx.Logs.AddRange(new Log { Message = marker + "-old", TimeStamp = DateTime.UtcNow.AddDays(-40) },
                new Log { Message = marker + "-new", TimeStamp = DateTime.UtcNow });
            return ctx.SaveChangesAsync();
        });

        // The template already holds the job's type discriminator and default fields, so only the
        // name and the active flag are changed.
        var job = await client.GetFromJsonAsync<JsonObject>(Route + "get-new-job-template?jobType=LogCleanupJob");
        job!["name"] = marker;
        // The job is created inactive so that it runs only after the explicit activate and
        // trigger-once calls.
        job["isActive"] = false;
        var jobId = (int)(await (await client.PostAsJsonAsync(Route + "create", job)).Content.ReadFromJsonAsync<JsonObject>())!["jobId"]!;
        Assert.Contains(await client.GetFromJsonAsync<JsonArray>(Route + "get-all"), j => (int)j!["jobId"]! == jobId);
        Assert.Equal(marker, (string?)(await client.GetFromJsonAsync<JsonObject>(Route + $"get-by-id?jobId={jobId}"))!["name"]);

        (await client.PostAsJsonAsync(Route + "activate", new { jobId })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync(Route + "trigger-once", new { jobId })).EnsureSuccessStatusCode();
        var left = new List<string?>();
        // The job runs asynchronously on the server, so the loop polls once a second for at most
        // 60 tries and stops as soon as only the new row is left.
        for (var i = 0; i < 60 && !left.SequenceEqual([marker + "-new"]); i++)
        {
            await Task.Delay(1000);
            left = await WithContext(ctx => ctx.Logs.Where(l => l.Message!.StartsWith(marker)).Select(l => l.Message).ToListAsync());
        }
        // If the loop ran out of tries, this assertion reports which rows were left.
        Assert.Equal([marker + "-new"], left);

        (await client.PostAsJsonAsync(Route + "deactivate", new { jobId })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync(Route + "delete", new { jobId })).EnsureSuccessStatusCode();
        Assert.DoesNotContain(await client.GetFromJsonAsync<JsonArray>(Route + "get-all"), j => (int)j!["jobId"]! == jobId);

        // The same payload with an unknown "$type" discriminator is expected to be refused as a
        // bad request.
        job["$type"] = "NoSuchJob";
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync(Route + "create", job)).StatusCode);
    }

    /// <summary>
    /// Each call gets a new scope and context, so every poll reads the database afresh instead of
    /// from an earlier context's tracked entities.
    /// </summary>
    private async Task<T> WithContext<T>(Func<JalbenoContext, Task<T>> use)
    {
        using var scope = factory.Services.CreateScope();
        return await use(scope.ServiceProvider.GetRequiredService<JalbenoContext>());
    }
}
