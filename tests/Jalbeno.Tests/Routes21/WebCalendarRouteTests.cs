using System.Text.Json.Nodes;
using Jalbeno.Tests.Routes;
using Jalbeno.Tests.Server;
using Xunit;

namespace Jalbeno.Tests.Routes21;

/// <summary>
/// Issue 21: the web calendar's provider manager is made by DI with the registered providers. (Profiles can't be stored
/// here: the legacy profile's PublicProfileId and provider columns are not in the EF model's WebCalendarProfiles.)
/// </summary>
[Collection(ServerFactory.Collection)]
public class WebCalendarRouteTests(ServerFactory factory)
{
    [Fact]
    public async Task ThePersonalProfileDataProviderIsOffered()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.RequesterName);
        var providers = JsonNode.Parse(await client.GetStringAsync("api/web-calendar/get-profile-data-providers"))!.AsArray();
        var provider = Assert.Single(providers)!;
        Assert.Equal(("PersonalAppointmentsWebCalendarProvider", "2.0"), ((string)provider["id"]!, (string)provider["version"]!));
    }
}
