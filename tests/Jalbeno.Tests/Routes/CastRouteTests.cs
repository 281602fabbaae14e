/*
 * Signs in as the requester and calls the route for casts including possible ones, once without a
 * query and once with explicit start and end parameters. Each call must answer 200 with a JSON
 * array as its body.
 */
using System.Net;
using System.Text.Json;
using Jalbeno.Tests.Server;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>The signed-in person's casts with the possible ones, for a period or for today.</summary>
[Collection(ServerFactory.Collection)]
public class CastRouteTests(ServerFactory factory)
{
    [Theory]
    [InlineData("")]
    [InlineData("?start=2027-05-01&end=2027-05-31")]
    public async Task MyCastsIncludingPossiblesAnswerAList(string period)
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.RequesterName);

        // The empty theory value calls the bare route, and the other appends the start and end
        // query.
        var response = await client.GetAsync("api/Cast/get-my-casts-include-possibles" + period);

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(JsonValueKind.Array, JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.ValueKind);
    }
}
