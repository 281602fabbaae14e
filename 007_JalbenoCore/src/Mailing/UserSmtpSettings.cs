/*
 * Application setting listing the users' SMTP profiles. It starts as an empty list, so profiles
 * can be added without a null check.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Core.Mailing;

[XmlRoot]
[SettingsInfo("Application", "UserSmtpSettings")]
public class UserSmtpSettings
{
    public List<SmtpSettingsProfile> SmtpSettingsProfiles { get; set; } = new List<SmtpSettingsProfile>();
}
