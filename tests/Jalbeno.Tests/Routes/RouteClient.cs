using System.Net.Http.Json;
using Jalbeno.Tests.Server;

namespace Jalbeno.Tests.Routes;

internal static class RouteClient
{
    /// <summary>A client of the started server, signed in by fake-login as one of the users that EnsureAbsenceDataAsync makes.</summary>
    public static async Task<HttpClient> SignIn(ServerFactory factory, string userName)
    {
        await factory.EnsureAbsenceDataAsync();
        var client = factory.CreateClient();
        (await client.PostAsJsonAsync("api/account/fake-login", new { userName, password = "" })).EnsureSuccessStatusCode();
        return client;
    }
}
