/*
 * VAPID key pair kept as a global setting, with a ready-made VapidDetails object for the WebPush
 * client built from the stored keys.
 */
using Jalbeno.DataClasses.AttributeClasses;
using WebPush;

namespace Jalbeno.ApiServer.PushNotificationService;

[SettingsInfo("PushNotifications", "VapidDetails")]
public class PushNotificationSetting
{
    public string PrivateKey { get; set; }
    public string PublicKey { get; set; }
    public long Expiration { get; set; }

    /// <summary>
    /// Built anew on every read from the stored keys and a fixed subject.
    /// </summary>
    public VapidDetails VapidDetails => new()
    {
        PublicKey = PublicKey,
        Subject = "https://www.vendor.example/",
        Expiration = Expiration,
        PrivateKey = PrivateKey
    };


    /// <summary>For the settings serializer, which reads the stored keys back.</summary>
    public PushNotificationSetting() { }

    /// <summary>
    /// Copies the private key, public key and expiration from generated VAPID details so they can
    /// be stored.
    /// </summary>
    public PushNotificationSetting(VapidDetails vapidDetails)
    {
        PrivateKey = vapidDetails.PrivateKey;
        PublicKey = vapidDetails.PublicKey;
        Expiration = vapidDetails.Expiration;
    }
}
