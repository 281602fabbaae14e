/*
 * Checks endpoints of the started program through HTTP clients from the shared ServerFactory: the
 * app name, the v2 Swagger document, fake login against a database user, cache clearing and the
 * navigation tree with public access switched on. Each test makes its own client, so a login
 * cookie stays within that test, while the database and global settings are shared with the other
 * classes of the collection.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Xunit;

namespace Jalbeno.Tests.Server;

/// <summary>What a new user of the started server sees, one test a job.</summary>
[Collection(ServerFactory.Collection)]
public class ServerStartTests
{
    private readonly ServerFactory _factory;

    public ServerStartTests(ServerFactory factory) => _factory = factory;

    [Fact]
    public async Task AppNameAnswers()
    {
        var response = await _factory.CreateClient().GetAsync("/app-name");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.False(string.IsNullOrWhiteSpace(await response.Content.ReadAsStringAsync()));
    }

    [Fact]
    public async Task SwaggerV2ListsTheExternalApi()
    {
        using var doc = JsonDocument.Parse(await _factory.CreateClient().GetStringAsync("/swagger/v2/swagger.json"));

        var paths = doc.RootElement.GetProperty("paths").EnumerateObject().Select(p => p.Name).ToList();
        Assert.Contains(paths, p => p.StartsWith("/_api/v2/persons"));
        // The v2 document must list the external routes and no internal path under /api/.
        Assert.DoesNotContain(paths, p => p.StartsWith("/api/"));
    }

    [Fact]
    public async Task FakeLoginCookieReadsTheUserFromTheDatabase()
    {
        // The row is made before login, because the fake login refuses names the database lacks,
        // as the next test shows.
        var userId = await _factory.EnsureUserAsync();
        var client = _factory.CreateClient();

        var login = await client.PostAsJsonAsync("api/account/fake-login", new { userName = ServerFactory.UserName, password = "" });
        Assert.True(login.IsSuccessStatusCode);

        using var user = JsonDocument.Parse(await client.GetStringAsync("api/users/get-logged-in-user-with-licenses"));
        // The id must match the database row, so the user behind the cookie was read from the
        // database.
        Assert.Equal(userId, user.RootElement.GetProperty("userId").GetInt32());
        Assert.Equal(ServerFactory.UserName, user.RootElement.GetProperty("userName").GetString());
    }

    [Fact]
    public async Task FakeLoginRefusesAnUnknownUserName()
    {
        var client = _factory.CreateClient();

        var login = await client.PostAsJsonAsync("api/account/fake-login", new { userName = "no-such-user", password = "" });

        Assert.False(login.IsSuccessStatusCode);
        var afterwards = await client.GetAsync("api/users/get-logged-in-user-with-licenses");
        // The refused login leaves no cookie, so the follow-up call returns an empty body instead
        // of a user.
        Assert.True(string.IsNullOrEmpty(await afterwards.Content.ReadAsStringAsync()));
    }

    [Fact]
    public async Task ClearCacheAnswers()
    {
        var text = await _factory.CreateClient().GetStringAsync("/clearCache");

        // Only the opening words of the German answer are checked, so the rest of the message may
        // vary.
        Assert.StartsWith("Es wurden", text);
    }

    /// <summary>
    /// Public access is switched on in the settings, but it also needs the Aac product of a verified
    /// licence, which no database here holds: an anonymous caller gets an empty tree.
    /// </summary>
    [Fact]
    public async Task NavigationTreeAnswersAsUnlicensed()
    {
        var client = _factory.CreateClient();
        // The setting is stored before the request, so public access is on when the tree is built.
        await _factory.SetGlobalSettingAsync("Web", "AllowPublicAccess", true);
        try
        {
            var response = await client.GetAsync("api/NavigationTree/tree");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var body = await response.Content.ReadAsStringAsync();
            Assert.DoesNotContain("/app/", body);
        }
        finally
        {
            // Public access goes back off even when an assertion fails, since the setting lives in
            // the database the other test classes share.
            await _factory.SetGlobalSettingAsync("Web", "AllowPublicAccess", false);
        }
    }
}
