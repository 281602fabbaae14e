/*
 * Settings shapes read from XML by MailingService. Every nested property starts as a new instance,
 * so a freshly built object has no null sections.
 */
using Jalbeno.Core.Mailing;

namespace Jalbeno.Mailing
{
    public class SystemNotificationSmtpSettings : IAdditionalSmtpSettings
    {
        public SmtpSenderSettings SenderSettings { get; set; } = new SmtpSenderSettings();
        public SmtpAuthenticationSettings AuthenticationSettings { get; set; } = new SmtpAuthenticationSettings();
    }

    public class BaseSmtpSettings : IBaseSmtpSettings
    {
        public SmtpServerSettings ServerSettings { get; set; } = new SmtpServerSettings();
    }


}
