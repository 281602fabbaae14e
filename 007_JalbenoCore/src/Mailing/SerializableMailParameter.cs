/*
 * XML form of the mail options kept in settings, with one Body element for either HTML or plain
 * text. ToMailParameter turns it back into a MailParameter. It routes Body to Body when UseHtml is
 * set and to BodyText otherwise, and it attaches the user's SMTP profile whose Id matches
 * SmtpSettingsProfileId.
 */
using System.Xml.Serialization;
using System.Linq;


namespace Jalbeno.Core.Mailing
{
    /// <summary>
    ///     Beinhaltet Mailoptionen, die serialisierbar sind für die Einstellungen
    /// </summary>
    [XmlRoot("SerializableMailParameter")]
    public class SerializableMailParameter
    {
        [XmlElement("Subject")] public string Subject { get; set; }

        [XmlElement("Body")] public string Body { get; set; }

        [XmlElement("AttachmentFileName")] public string AttachmentFileName { get; set; }

        [XmlElement("UseHtml")] public bool UseHtml { get; set; }

        /// <summary>
        /// When this value is read back through MailParameter.MailerService, any name other than
        /// the SMTP mailer's selects the mail client.
        /// </summary>
        [XmlElement("MailerServiceName")] public string MailerServiceName { get; set; }
        [XmlElement("SmtpSettingsProfileId")] public string SmtpSettingsProfileId { get; set; }
        [XmlElement("OneMailPerReceiver")] public bool OneMailPerReceiver { get; set; }

        [XmlElement("SaveContent")] public bool SaveContent { get; set; }

        public MailParameter ToMailParameter(UserSmtpSettings userSmtpSettings)
        {
           // This is an ordinal comparison. If no profile matches, AdditionalSmtpSettings stays
           // null; a null profile id does match a profile whose Id is also null.
           var smtSettingsProfile = userSmtpSettings.SmtpSettingsProfiles.FirstOrDefault(p => string.Equals(p.Id, SmtpSettingsProfileId));
            return new MailParameter
            {
                Subject = Subject,
                AttachmentFileName = AttachmentFileName,
                BodyText = UseHtml ? string.Empty : Body,
                Body = UseHtml ? Body : string.Empty,
                MailerService = MailerServiceName,
                AdditionalSmtpSettings = smtSettingsProfile,
                SmtpSettingsProfileId = SmtpSettingsProfileId,
                UseHtml = UseHtml,
                OneMailPerReceiver = OneMailPerReceiver
            };
        }
    }
}
