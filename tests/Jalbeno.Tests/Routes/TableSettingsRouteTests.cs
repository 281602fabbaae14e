/*
 * Checks that a column width sent with a person-table request is stored per user. The helper sends
 * a full table-state query and returns the column sizing that the server answers in its config. A
 * random width is sent by the requester's client, and is then read back by the same user with
 * empty sizing but not by the approver.
 */
using System.Text.Json;
using Jalbeno.Tests.Server;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>A web table's layout belongs to the signed-in user of the request.</summary>
[Collection(ServerFactory.Collection)]
public class TableSettingsRouteTests(ServerFactory factory)
{
    /// <summary>
    /// Every table-state field is sent, with only columnSizing varying, and the value is
    /// URL-escaped. Clone detaches the returned element from the parsed document.
    /// </summary>
    private static async Task<JsonElement> PersonTableSettings(HttpClient client, string columnSizing)
    {
        var json = await client.GetStringAsync("api/persons/table?columnVisibility=%7B%7D&columnOrder=%5B%5D&density=md&globalFilter=" +
                                               "&columnFilters=%5B%5D&sorting=%5B%5D&firstItem=0&pageSize=10&columnSizing=" + Uri.EscapeDataString(columnSizing));
        return JsonDocument.Parse(json).RootElement.GetProperty("config").GetProperty("settings").GetProperty("columnSizing").Clone();
    }

    [Fact]
    public async Task ALayoutSentWithTheTableIsReadBackByItsUserAndByNoOtherUser()
    {
        // The random width in [100, 100000) makes it unlikely that a width stored by an earlier
        // run matches by chance.
        var width = Random.Shared.Next(100, 100000);
        var rita = await RouteClient.SignIn(factory, ServerFactory.RequesterName);
        var chef = await RouteClient.SignIn(factory, ServerFactory.ApproverName);

        Assert.Equal(width, (await PersonTableSettings(rita, $$"""{"firstName":{{width}}}""")).GetProperty("firstName").GetInt32());

        // Sending empty sizing "{}" still returns the width, so it came from storage rather than
        // from the request.
        Assert.Equal(width, (await PersonTableSettings(rita, "{}")).GetProperty("firstName").GetInt32());
        var other = await PersonTableSettings(chef, "{}");
        // The check passes if the approver has no firstName width or has a different one.
        Assert.False(other.TryGetProperty("firstName", out var otherWidth) && otherWidth.GetInt32() == width);
    }
}
