/*
 * Sends through SMTP and reloads both settings records from the database on every call, so changed
 * settings apply to the next mail. An SmtpMailerService is built from the base server settings and
 * configured with the notification settings before sending.
 */
using Jalbeno.Core.Mailing;
using Jalbeno.Data;
using Microsoft.Extensions.Logging;

namespace Jalbeno.Mailing
{
    public class SmptMailingService : MailingService
    {
        private readonly ILogger<SmptMailingService> logger;

        public SmptMailingService(JalbenoContext ctx, ILogger<SmptMailingService> logger) : base(ctx)
        {
            this.logger = logger;
        }

        public override async Task SendEmail(string to, string subject, string body)
        {
            logger.LogDebug("Sending email to {to} with subject {subject} and body {body}", to, subject, body);
            // Missing or unreadable records throw here and are not caught, so the send fails
            // instead of being skipped.
            var baseSettings = await LoadBaseSmtpSettings();
            logger.LogDebug("Loaded base settings {@baseSettings}", baseSettings);
            var settings = await LoadSystemSmtpSettings();
            
            var mailer = new SmtpMailerService(baseSettings);
            mailer.Configure(settings);
            logger.LogDebug("Loaded additional settings {@settings}", settings?.SenderSettings);
            // The whole to string, semicolons included, is passed as one array element, with two
            // empty collections and no attachments.
            mailer.SendMailTo(
                new[] { to }
                , new string[] { }
                , Enumerable.Empty<string>()
                , subject
                , body
                , Enumerable.Empty<Framework.Mail.AttachmentInfo>(), true);
            logger.LogDebug("Send mail done");
        }
    }
}
