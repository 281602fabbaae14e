using System.Collections.Generic;
using Jalbeno.Framework.Mail;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// Parameter, die zum Versenden der E-Mail benötigt werden
    /// </summary>
    public class MailParameter
    {
        /// <summary>
        /// The text fields start empty rather than null, while OriginalHtml, Attachments and
        /// AdditionalSmtpSettings stay null.
        /// </summary>
        public MailParameter()
        {
            Subject = string.Empty;
            Body = string.Empty;
            BodyText = string.Empty;
            AttachmentFileName = string.Empty;
       
            SaveContent = false;
        }
        public string Subject { get; set; }
        
        public string BodyText { get; set; }

        public string Body { get; set; }

        public string OriginalHtml { get; set; }

        public string AttachmentFileName { get; set; }

        /// <summary>
        /// Derived from MailProvider: only Smtp maps to the SMTP service, and every other
        /// transport maps to the client. Setting any name other than the SMTP one selects the mail
        /// client.
        /// </summary>
        public string MailerService
        {
            get => MailProvider != EMailTransport.Smtp ? nameof(ClientMailerService) : nameof(SmtpMailerService);
            set => MailProvider = value == nameof(SmtpMailerService)
                ? EMailTransport.Smtp
                : EMailTransport.MailClient;
        }

        public EMailTransport MailProvider { get; set; }

        public IAdditionalSmtpSettings AdditionalSmtpSettings { get; set; }
        public string SmtpSettingsProfileId { get; set; }
        public bool UseSystemAccount { get; set; }
        /// <summary>
        /// Gibt an, ob der HTML-Content im Dokument hinterlegt werden soll
        /// </summary>
        public bool SaveContent { get; set; }
        /// <summary>
        /// Attachments are neither serialized nor copied into SerializableMailParameter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public List<AttachmentInfo> Attachments { get; set; }

        public SerializableMailParameter ToSerializableMailParameter()
        {
            // With UseHtml the stored body is OriginalHtml rather than Body; otherwise it is
            // BodyText. Only the profile id is carried over, not AdditionalSmtpSettings or
            // UseSystemAccount.
            return new SerializableMailParameter
            {
                Subject = Subject,
                AttachmentFileName = AttachmentFileName,
                Body = UseHtml ? OriginalHtml : BodyText,
                MailerServiceName = MailerService,
                UseHtml = UseHtml,
                OneMailPerReceiver = OneMailPerReceiver,
                SaveContent = SaveContent,
                SmtpSettingsProfileId = SmtpSettingsProfileId
            };
        }

        public bool UseHtml { get; set; }
        public bool OneMailPerReceiver { get; set; }
    }
}
