/*
 * Seeds a contract and a duty roster type for the requester and signs in, then works on one random
 * day of a far-off month. On that day it adds a shift, reads it back, checks an account value,
 * edits the shift and deletes it. ReadDay posts that day as both start and end and expects exactly
 * one entry. The steps must run in this order, because edit and delete address shift 1 and the id
 * that add-shift answered.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Tests.Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>A user with a person and a contract adds, edits and deletes a shift of their own duty roster.</summary>
[Collection(ServerFactory.Collection)]
public class MyDutyRosterRouteTests(ServerFactory factory)
{
    [Fact]
    public async Task AShiftIsAddedEditedAndDeletedAndReadBack()
    {
        var data = await factory.EnsureAbsenceDataAsync();
        await SeedContractAsync();
        var client = await RouteClient.SignIn(factory, ServerFactory.RequesterName);
        // Next(1, 28) yields 1 to 27, so the date is valid in any month.
        var day = new DateOnly(2091, 3, Random.Shared.Next(1, 28));
        object Shift(string start, string end) => new { startTime = start, endTime = end, shiftTypeId = data.ShiftTypeId };

        async Task<JsonNode> ReadDay()
        {
            var response = await client.PostAsJsonAsync("api/my-duty-roster/get-my-duty-roster-entries", new { start = day, end = day });
            // Assert.Single fails if the day has no entry or more than one.
            return Assert.Single(JsonNode.Parse(await response.Content.ReadAsStringAsync())!.AsArray())!;
        }

        var added = await client.PostAsJsonAsync("api/my-duty-roster/add-shift", new { date = day, value = Shift("08:00:00", "12:00:00") });
        // add-shift answers the duty roster id as a plain JSON number, and the delete call later
        // sends it back.
        var dutyRosterId = await added.Content.ReadFromJsonAsync<int>();
        var shift = Assert.Single((await ReadDay())["shifts"]!.AsArray())!;
        Assert.Equal(("08:00:00", "12:00:00"), ((string)shift["startTime"]!, (string)shift["endTime"]!));
        var accounts = JsonNode.Parse(await client.GetStringAsync($"api/my-duty-roster/working-time-accounts?date={day:yyyy-MM-dd}"))!.AsArray();
        Assert.Equal(4m, (decimal)Assert.Single(accounts, a => (string)a!["fullName"]! == "server-Urlaub")!["value"]!);

        (await client.PostAsJsonAsync("api/my-duty-roster/edit-shift", new { date = day, shiftId = 1, value = Shift("09:00:00", "13:30:00") })).EnsureSuccessStatusCode();
        // After the edit the same single shift ends at 13:30.
        Assert.Equal("13:30:00", (string)(await ReadDay())["shifts"]![0]!["endTime"]!);

        (await client.PostAsJsonAsync("api/my-duty-roster/delete-shift", new { dutyRosterId, shiftId = 1 })).EnsureSuccessStatusCode();
        // After the delete, ReadDay still finds one entry for the day, but its shift list is
        // empty.
        Assert.Empty((await ReadDay())["shifts"]!.AsArray());
    }

    /// <summary>A contract of the requester's person and a duty roster type (the seed holds shift type 0 for empty slots).</summary>
    private async Task SeedContractAsync()
    {
        using var scope = factory.Services.CreateScope();
        var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
        // SingleAsync throws if the requester has no person or more than one.
        var person = await ctx.Persons.SingleAsync(p => p.KeyName == ServerFactory.RequesterName);
        // Adds a contract only when the person has none, so repeated runs do not stack contracts.
        // It takes the lowest contract type id, and its start lies long before the test day.
        if (!await ctx.Contracts.AnyAsync(c => c.PersonId == person.PersonId))
            ctx.Add(new Jalbeno.Data.Models.Contract { PersonId = person.PersonId, ContractTypeId = ctx.ContractTypes.Min(t => t.ContractTypeId), OwnerGroupId = person.OwnerGroupId,
                StartDate = new DateOnly(2000, 1, 1), IsPrimaryContract = true });
        // Adds a duty roster type only when the table is empty.
        if (!await ctx.DutyRosterTypes.AnyAsync())
            ctx.Add(new DutyRosterType { Name = "server-Dienst" });
        // One save stores whichever of the two rows were added.
        await ctx.SaveChangesAsync();
    }
}
