using System.Net;
using Jalbeno.Tests.Server;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>Issue 22, item 2: a request without its optional texts (here the search string) passes model validation.</summary>
[Collection(ServerFactory.Collection)]
public class ListRequestRouteTests(ServerFactory factory)
{
    [Theory]
    [InlineData("api/persons/list?page=1&pageSize=10")]
    [InlineData("api/activities/list?page=1&pageSize=10")]
    [InlineData("api/productions/list?page=1&pageSize=10")]
    public async Task AListWithoutSearchStringAnswers(string path)
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);

        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync(path)).StatusCode);
    }
}
