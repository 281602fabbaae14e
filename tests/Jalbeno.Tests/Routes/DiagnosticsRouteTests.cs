/*
 * Checks that the database check route answers 401 to a caller without sign-in and 200 with a
 * "success" text to the admin.
 */
using System.Net;
using Jalbeno.Tests.Server;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>The database check of api/diagnostics/db answers signed-in users only.</summary>
[Collection(ServerFactory.Collection)]
public class DiagnosticsRouteTests(ServerFactory factory)
{
    /// <summary>
    /// The table parameter names the Setting model by its full type name.
    /// </summary>
    private const string Route = "api/diagnostics/db?table=Jalbeno.Data.Models.Setting";

    [Fact]
    public async Task TheDatabaseCheckRefusesAnAnonymousCallerAndAnswersTheAdmin()
    {
        // The factory's plain client sends no sign-in, so the answer is 401.
        Assert.Equal(HttpStatusCode.Unauthorized, (await factory.CreateClient().GetAsync(Route)).StatusCode);

        var admin = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        var response = await admin.GetAsync(Route);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("success", await response.Content.ReadAsStringAsync());
    }
}
