/*
 * Stores browser push subscriptions in the database and sends Web Push messages to them through
 * the WebPush library. Each database method opens its own DI scope to get a JalbenoContext, so no
 * context is shared between calls. The VAPID keys are loaded once by GetPublicKey and kept in
 * _pushNotificationSetting. Sending calls GetPublicKey first if that field is still null.
 * Subscriptions that the push service reports as gone or not found are deleted during sending.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using WebPush;

namespace Jalbeno.ApiServer.PushNotificationService;

public class PushNotificationService
{
    /// <summary>
    /// Each method creates a scope from this factory to resolve its own context and settings
    /// service.
    /// </summary>
    private readonly IServiceScopeFactory _scopeFactory;
    /// <summary>
    /// Null until GetPublicKey has run, then it holds the VAPID keys for the life of this instance.
    /// </summary>
    private PushNotificationSetting _pushNotificationSetting { get; set; }


    public PushNotificationService(IServiceScopeFactory scopeFactory)
    {
        _scopeFactory = scopeFactory;
    }

    /// <summary>
    /// Copies the stored endpoint and keys into the WebPush library's subscription type; a null
    /// argument throws ArgumentNullException.
    /// </summary>
    public static PushSubscription UserPushSubscriptionToPushSubscription(
        UserPushSubscription userPushSubscription)
    {
        ArgumentNullException.ThrowIfNull(userPushSubscription);
        return new PushSubscription()
        {
            Endpoint = userPushSubscription.Endpoint,
            P256DH = userPushSubscription.P256dh,
            Auth = userPushSubscription.Auth,
        };
    }

    public async Task RemoveSubscription(string subscriptionEndpoint)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetService<JalbenoContext>();

        var userPushSubscription =
            await db.UserPushSubscriptions.Where(x => x.Endpoint == subscriptionEndpoint).FirstOrDefaultAsync();
        // Deleting an unknown endpoint is an error, and callers such as the 404/410 handler below
        // see this exception.
        if (userPushSubscription == null)
        {
            throw new InvalidOperationException("Subscription doesnt exist");
        }

        db.Remove(userPushSubscription);
        await db.SaveChangesAsync();
    }


    public async Task AddOrUpdateUserSubscription(UserPushSubscription newUserPushSubscription,
        string? subscriptionEndpointToReplace = null)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetService<JalbenoContext>();

        // Looks up the row by the old endpoint when one is given, otherwise by the new one. For
        // example, old "A" and new "B" finds row "A" and rewrites its endpoint to "B"; with no old
        // endpoint, a second subscribe with "B" updates row "B" rather than adding a duplicate.
        var existingSubscription =
            await GetUserSubscriptionByEndpoint(subscriptionEndpointToReplace ?? newUserPushSubscription.Endpoint);
        if (existingSubscription == null)
        {
            await db.AddAsync(newUserPushSubscription);
        }
        else
        {
            existingSubscription.Auth = newUserPushSubscription.Auth;
            existingSubscription.P256dh = newUserPushSubscription.P256dh;
            existingSubscription.Endpoint = newUserPushSubscription.Endpoint;
            // The row was loaded by GetUserSubscriptionByEndpoint in another scope's context, so
            // it must be attached here with Update for the changes to be saved.
            db.Update(existingSubscription);
        }

        // After saving, a test message is sent to the new subscription.
        await db.SaveChangesAsync();
        // Teste User-Subscription

        SendTest(UserPushSubscriptionToPushSubscription(newUserPushSubscription));
    }

    /// <summary>
    /// A null or empty id list applies no filter and returns every stored subscription.
    /// </summary>
    public async Task<List<UserPushSubscription>> GetUserSubscriptions(List<int>? userIdFilter = null)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetService<JalbenoContext>();
        return await db.UserPushSubscriptions
            .Where(entry => userIdFilter == null || userIdFilter.Count == 0 ||
                            userIdFilter.Contains(entry.UserId))
            .ToListAsync();
    }

    public async Task<UserPushSubscription?> GetUserSubscriptionByEndpoint(string endpoint)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetService<JalbenoContext>();
        return await db.UserPushSubscriptions
            .Where(entry => entry.Endpoint == endpoint)
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Sends one payload to one subscription. WebPush errors 410 Gone and 404 Not Found delete that
    /// subscription; any other WebPushException is rethrown.
    /// </summary>
    public async Task TrySendPushNotificationAsync(PushSubscription pushSubscription,
        NotificationPayload payload)
    {
        var client = new WebPushClient();
        string json = JsonConvert.SerializeObject(payload);
        // Loads the VAPID keys if no earlier call has loaded them, because the send below reads
        // them from the field.
        if (_pushNotificationSetting == null)
        {
            await GetPublicKey();
        }
        try
        {
            await client.SendNotificationAsync(pushSubscription, json, _pushNotificationSetting.VapidDetails);
        }
        catch (WebPushException e)
        {
            if (e.StatusCode == System.Net.HttpStatusCode.Gone /*410*/ ||
                e.StatusCode == System.Net.HttpStatusCode.NotFound /*404*/)
            {
                // deleting unreachable push subscriptions i.e. user unsuscribed but error event not handled

                await RemoveSubscription(pushSubscription.Endpoint);
            }
            else
            {
                throw;
            }
        }
        
    }

    /// <summary>
    /// With no list given, the test goes to every subscription in the database.
    /// </summary>
    public async Task SendTest(List<PushSubscription>? userSubscriptions = null)
    {
        userSubscriptions ??=
            (await GetUserSubscriptions())
            .Select(UserPushSubscriptionToPushSubscription).ToList();

        foreach (var userPushSubscription in userSubscriptions)
        {
            TrySendPushNotificationAsync(userPushSubscription,
                new NotificationPayload("Test",
                    DateTime.UtcNow.Time().ToString()));
        }
    }

    /// <summary>
    /// Same test message, for a single subscription.
    /// </summary>
    public async Task SendTest(PushSubscription subscription)
    {
        TrySendPushNotificationAsync(subscription,
            new NotificationPayload("Test",
                DateTime.UtcNow.Time().ToString()));
    }

    public async Task<string> GetPublicKey()
    {
        
            using var scope = _scopeFactory.CreateScope();
            var settingsService = scope.ServiceProvider.GetRequiredService<ISettingsService>();

            // The settings service is asked only once per instance; its factory generates a fresh
            // VAPID key pair and autoSave is set, so a missing setting is created with new keys.
            if (_pushNotificationSetting == null)
            {
                _pushNotificationSetting = settingsService.GetGlobalSettingOrNew(() =>
                    new PushNotificationSetting(VapidHelper.GenerateVapidKeys()), autoSave: true);
            }

            return _pushNotificationSetting.PublicKey;
       
    }
}
