/*
 * Abstract base for mail senders. It keeps the database context and reads SMTP settings stored as
 * XML text in the Settings table under section "Application". Subclasses implement SendEmail and
 * use the two load methods. IsConfigured reuses the base load to report readiness without
 * throwing.
 */
using Jalbeno.Data;
using Jalbeno.Data.Models;
using System.Text;
using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.Mailing
{
    public abstract class MailingService
    {
        private readonly JalbenoContext context;

        /// <summary>
        /// Sends email 
        /// </summary>
        /// <param name="to">recipient (if multiple, then separated by semicolon ';')</param>
        /// <param name="subject">mail subject</param>
        /// <param name="body">mail body (html)</param>
        /// <returns><see cref="Task"/></returns>
        public abstract Task SendEmail(string to, string subject, string body);

        protected MailingService(JalbenoContext ctx)
        {
            context = ctx;
        }

        /// <summary>
        /// Tries to load the base smtp settings, to check if the smtp server is configured at all
        /// </summary>
        public async Task<(bool IsConfigured, string Reason)> IsConfigured()
        {
            try
            {
                var settings = await LoadBaseSmtpSettings();
                // Both checks are needed because a record with an empty server or port 0 still
                // deserializes; such a record reports false with a reason.
                if (!string.IsNullOrEmpty(settings.ServerSettings.Server) && settings.ServerSettings.Port > 0)
                    return (true, null);
                else
                    return (false, "Base smtp found but either server or port is not set");
            }
            catch (Exception)
            {
                // Any failure here becomes false with a fixed reason, such as no matching row or
                // XML that does not deserialize.
                return (false, "Could not load Base SMTP settings");
            }
        }

        public async Task<BaseSmtpSettings> LoadBaseSmtpSettings()
        {
            // FirstAsync throws when no row matches, so a missing record reaches the caller as an
            // exception.
            var entity = await context.Settings.Where(x => x.Section == "Application" && x.KeyName == "BaseSmtpSettings").FirstAsync();
            var serializer = new XmlSerializer(typeof(BaseSmtpSettings));
            using MemoryStream memStream = new(Encoding.UTF8.GetBytes(entity.DataValue));

            // "as" yields null if the result is not a BaseSmtpSettings.
            return serializer.Deserialize(memStream) as BaseSmtpSettings;
        }

        public async Task<SystemNotificationSmtpSettings> LoadSystemSmtpSettings()
        {
            var entity = await context.Settings.Where(x => x.Section == "Application" && x.KeyName == "SystemNotificationSmtpSettings").FirstAsync();
            var serializer = new XmlSerializer(typeof(SystemNotificationSmtpSettings));
            using MemoryStream memStream = new(Encoding.UTF8.GetBytes(entity.DataValue));

            return serializer.Deserialize(memStream) as SystemNotificationSmtpSettings;
        }


    }
}
