/*
 * Walks a web user through the users routes as the fake-login user in db_securityadmin. A probe
 * user with a person is made by the internal route, and a web user is created for that person,
 * refused as a duplicate, listed, renamed, given an inactive date, read back and deleted. A random
 * suffix keeps names unique in the shared database.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Xunit;

namespace Jalbeno.Tests.Server;

/// <summary>The users routes of the started program, for a member of db_securityadmin.</summary>
[Collection(ServerFactory.Collection)]
public class UserRoutesServerTests(ServerFactory factory)
{
    [Fact]
    public async Task AWebUserForAPersonIsCreatedListedRenamedMadeInactiveAndDeleted()
    {
        // The role is added before login, so the new session's permissions include it.
        await factory.EnsureUserInRolesAsync("db_securityadmin");
        var client = factory.CreateClient();
        (await client.PostAsJsonAsync("api/account/fake-login", new { userName = ServerFactory.UserName, password = "" })).EnsureSuccessStatusCode();

        // The internal route makes a user with a person, contract and work area on the seeded base rows.
        var name = "probe-" + Guid.NewGuid().ToString("N")[..8];
        var probeId = await (await client.PostAsJsonAsync("api/internal/users/create", new { name })).Content.ReadFromJsonAsync<int>();
        var probe = await client.GetFromJsonAsync<JsonObject>($"api/users/get-web-user?userId={probeId}");
        Assert.Equal(name, (string?)probe!["userName"]);

        var create = new { name = name + ".web", email = name + "@example.org", personId = (int)probe["personId"]!, primaryOwnerGroupId = -1 };
        var created = await (await client.PostAsJsonAsync("api/users/create", create)).Content.ReadFromJsonAsync<JsonObject>();
        var userId = (int)created!["userId"]!;
        // Posting the same body a second time must fail with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("api/users/create", create)).StatusCode);
        Assert.Contains(await client.GetFromJsonAsync<JsonArray>("api/users/get-web-users"), u => (int)u!["userId"]! == userId);

        (await client.PostAsJsonAsync("api/users/change-username", new { userId, userName = name + ".renamed" })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync("api/users/update-inactive-date", new { userId, date = "2030-01-31" })).EnsureSuccessStatusCode();
        var details = await client.GetFromJsonAsync<JsonObject>($"api/users/get-web-user-details?userId={userId}");
        // Comparing both fields as one tuple shows both values when it fails; the date comes back
        // in the form it was sent.
        Assert.Equal((name + ".renamed", "2030-01-31"), ((string?)details!["userName"], (string?)details["inactiveDate"]));

        (await client.PostAsJsonAsync("api/users/delete-user", new { userId })).EnsureSuccessStatusCode();
        // After deletion the user must be missing from the list it was in before.
        Assert.DoesNotContain(await client.GetFromJsonAsync<JsonArray>("api/users/get-web-users"), u => (int)u!["userId"]! == userId);
    }
}
