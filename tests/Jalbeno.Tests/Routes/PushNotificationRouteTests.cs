/*
 * Checks that the server's push public key is stable and stored, and that TestPush sends to a new
 * subscription. The admin reads the key twice and expects the same value both times, and the key
 * must appear in the stored PushNotifications/VapidDetails setting. After subscribing a fresh
 * endpoint, one TestPush call must add exactly one sent message for that endpoint.
 */
using System.Net.Http.Json;
using Jalbeno.Data;
using Jalbeno.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using WebPush;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>The server's push keys are made once and stored; TestPush sends to the subscriptions.</summary>
[Collection(ServerFactory.Collection)]
public class PushNotificationRouteTests(ServerFactory factory)
{
    [Fact]
    public async Task ThePublicKeyIsStoredAndTestPushSendsToASubscription()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);

        var key = await client.GetStringAsync("api/PushNotification/GetPublicKey");
        Assert.Equal(key, await client.GetStringAsync("api/PushNotification/GetPublicKey"));
        using (var scope = factory.Services.CreateScope())
            Assert.Contains(key, scope.ServiceProvider.GetRequiredService<JalbenoContext>().Settings
                .Single(s => s.Section == "PushNotifications" && s.KeyName == "VapidDetails").DataValue);

        // A fresh GUID in the path keeps this endpoint's sent-message count apart from every other
        // subscription.
        var endpoint = "https://push.example/" + Guid.NewGuid();
        (await client.PostAsJsonAsync("api/PushNotification/Subscribe", new { endpoint, keys = new { p256dh = "p256dh", auth = "auth" } })).EnsureSuccessStatusCode();
        // The count is read before the push so the assertion checks the increase rather than an
        // absolute total.
        var sent = WebPushClient.GetSentMessages(endpoint).Count;
        (await client.GetAsync("api/PushNotification/TestPush")).EnsureSuccessStatusCode();

        Assert.Equal(sent + 1, WebPushClient.GetSentMessages(endpoint).Count);
    }
}
