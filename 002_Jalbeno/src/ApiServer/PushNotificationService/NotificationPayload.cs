/*
 * Content of one push message, serialized to JSON before sending.
 */
namespace Jalbeno.ApiServer.PushNotificationService;

/// <summary>
/// Redirect defaults to an empty string when the caller gives none.
/// </summary>
public record NotificationPayload(string Title, string Body, string Redirect = "");
