/*
 * Exposes the push endpoints under api/PushNotification, all handled by the injected
 * PushNotificationService. A browser first fetches the VAPID public key, subscribes with it, and
 * posts the resulting endpoint and keys to Subscribe. Unsubscribe deletes a stored endpoint, and
 * TestPush sends a test message to every stored subscription.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Newtonsoft.Json;
using Jalbeno.Data;
using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.PushNotificationService;

[Route("api/[controller]")]
[ApiController]

public class PushNotificationController : ControllerBase
{
    private readonly PushNotificationService _pushNotificationService;

    public PushNotificationController(PushNotificationService pushNotificationService)
    {
        _pushNotificationService = pushNotificationService;
    }

    [HttpPost("Subscribe")]
    public async Task<IActionResult> Subscribe([FromBody] PushSubscriptionRequest subscriptionRequest)
    {
        if (subscriptionRequest == null)
        {
            return BadRequest("Invalid subscription request.");
        }

        // The subscription is bound to the calling user's id, taken from the HTTP context rather
        // than from the request body.
        var userPushSubscription = new UserPushSubscription()
        {
            UserId = HttpContext.GetUserId(),
            Endpoint = subscriptionRequest.Endpoint,
            P256dh = subscriptionRequest.Keys.P256dh,
            Auth = subscriptionRequest.Keys.Auth
        };

        // When OldEndpoint is set, the service rewrites the row stored under that endpoint instead
        // of adding a new one.
        await _pushNotificationService.AddOrUpdateUserSubscription(userPushSubscription, subscriptionRequest.OldEndpoint);

        // For example, a request that carries OldEndpoint gets "Re-Subscribed successfully." back.
        return Ok((subscriptionRequest.OldEndpoint!=null? "Re-" :"") +"Subscribed successfully.");
    }

    [HttpPost("Unsubscribe")]
    public async Task<IActionResult> Unsubscribe([FromBody] string endpoint)
    {
        if (endpoint == null)
        {
            return BadRequest("Invalid unsubscription request.");
        }

        // The service throws when no subscription has this endpoint, so an unknown endpoint ends
        // in an exception, not a 400.
        await _pushNotificationService.RemoveSubscription(endpoint);

        return Ok("Unsubscribed successfully.");
    }


    [HttpGet("GetPublicKey")]

    public async Task<ActionResult<string>> GetPublicKey()
    {
        // The first call may create and store a new VAPID key pair; later calls return the cached
        // public key.
        return await _pushNotificationService.GetPublicKey();
    }


    [HttpGet("TestPush")]
    public async Task TestPush()
    {
        // Sends a test push to all stored subscriptions, not only to the caller's.
        await _pushNotificationService.SendTest();
    }
}
