/*
 * Body posted by the browser when subscribing, in the shape of a Push API subscription, plus an
 * optional previous endpoint.
 */
namespace Jalbeno.ApiServer.PushNotificationService;

public class PushSubscriptionRequest
{
    public string Endpoint { get; set; }

    public PushSubscriptionKeys Keys { get; set; }

    /// <summary>
    /// When set, the stored subscription with this endpoint is replaced.
    /// </summary>
    public string? OldEndpoint { get; set; }
}

/// <summary>
/// The client's P256DH public key and auth secret, copied into the stored subscription.
/// </summary>
public class PushSubscriptionKeys
{
    public string P256dh { get; set; }

    public string Auth { get; set; }
}
