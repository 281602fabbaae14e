/*
 * Global SMTP server settings stored under the SettingsInfo key; MailingService seeds every SMTP
 * mailer from them, and ServerSettings starts as a fresh instance.
 */
using System.ComponentModel.DataAnnotations;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Framework.Tools;
using System.Xml.Serialization;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// Serverdaten, die alle einrichten müssen
    /// </summary>
    [XmlRoot]
    [SettingsInfo("Application", "BaseSmtpSettings")]
    public class BaseSmtpSettings : IBaseSmtpSettings
    {
        public SmtpServerSettings ServerSettings { get; set; } = new SmtpServerSettings();
    }
}
