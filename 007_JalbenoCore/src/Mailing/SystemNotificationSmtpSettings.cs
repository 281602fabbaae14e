/*
 * Authentication and sender settings for system notification mail, stored as the application
 * setting SystemNotificationSmtpSettings. Both nested objects start as new empty instances.
 */
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Core.Mailing;

[XmlRoot]
[SettingsInfo("Application", "SystemNotificationSmtpSettings")]
public class SystemNotificationSmtpSettings : IAdditionalSmtpSettings
{
    public SmtpAuthenticationSettings AuthenticationSettings { get; set; } = new SmtpAuthenticationSettings();

    public SmtpSenderSettings SenderSettings { get; set; } = new SmtpSenderSettings();
}
