/*
 * Drives the default dashboard's Giraffe handlers directly with an in-memory request from a user
 * named admin. Send reports whether any handler took the request, since choose yields null when
 * none matches. One test posts two cards and reads them back, renumbered and with their content
 * kept; the other checks that a wrong method, a trailing slash or an unknown path is not handled.
 */
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Core;
using Xunit;

namespace Jalbeno.Tests.Absences;

/// <summary>The default dashboard's two routes, run through Giraffe's choose as the program mounts handler lists.</summary>
public class DashboardEndpointTests
{
    /// <summary>
    /// No request services are set. The raw JSON is used as the request body, and an empty response
    /// gives a default JsonElement.
    /// </summary>
    private static async Task<(bool Handled, int Status, JsonElement Body)> Send(string method, string path, string? json = null)
    {
        var ctx = new DefaultHttpContext();
        ctx.Request.Method = method;
        ctx.Request.Path = path;
        ctx.User = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.Name, "admin")], "test"));
        if (json != null) ctx.Request.Body = new MemoryStream(Encoding.UTF8.GetBytes(json));
        var response = new MemoryStream();
        ctx.Response.Body = response;
        // A null result means no route matched, and the request would go on to the next
        // middleware.
        var result = await Giraffe.Core.choose(global::Jalbeno.Dashboard.Dashboard.giraffeEndpoints, Giraffe.Core.earlyReturn).Invoke(ctx);
        var text = Encoding.UTF8.GetString(response.ToArray());
        return (result != null, ctx.Response.StatusCode, text.Length == 0 ? default : JsonDocument.Parse(text).RootElement);
    }

    [Fact]
    public async Task Update_binds_the_posted_cards_and_get_answers_them_renumbered()
    {
        // Both cards carry id 7 and mix null and set fields; the get must answer them with ids 1
        // and 2 in the order they were posted.
        var posted = """
            {"cards":[{"title":"Proben","id":7,"icon":null,"content":{"Case":"TimeTracker"},"color":"red"},
                      {"title":null,"id":7,"icon":"Icon360","content":{"Case":"RichText","Fields":["<b>Hallo</b>"]},"color":null}]}
            """;
        var update = await Send("POST", "/api/dashboard/update-default-dashboard", posted);
        Assert.True(update.Handled);
        // The update answers a union whose Case is "Ok".
        Assert.Equal("Ok", update.Body.GetProperty("Case").GetString());

        var get = await Send("GET", "/api/dashboard/get-default-dashboard-config");
        Assert.True(get.Handled);
        Assert.Equal(200, get.Status);
        // The get answers a union whose first field holds the configuration with its cards.
        var cards = get.Body.GetProperty("Fields")[0].GetProperty("cards").EnumerateArray().ToList();
        Assert.Equal(new[] { 1, 2 }, cards.Select(c => c.GetProperty("id").GetInt32()));
        Assert.Equal("Proben", cards[0].GetProperty("title").GetString());
        Assert.Equal("TimeTracker", cards[0].GetProperty("content").GetProperty("Case").GetString());
        Assert.Equal("<b>Hallo</b>", cards[1].GetProperty("content").GetProperty("Fields")[0].GetString());
    }

    /// <summary>
    /// A wrong method, a trailing slash and an unknown path each leave the request unhandled, so
    /// matching is exact on both the method and the path.
    /// </summary>
    [Theory]
    [InlineData("POST", "/api/dashboard/get-default-dashboard-config")]
    [InlineData("GET", "/api/dashboard/update-default-dashboard")]
    [InlineData("GET", "/api/dashboard/get-default-dashboard-config/")]
    [InlineData("GET", "/api/dashboard/unknown")]
    public async Task Requests_off_the_routes_are_left_to_the_next_middleware(string method, string path)
    {
        var result = await Send(method, path);
        Assert.False(result.Handled);
    }
}
