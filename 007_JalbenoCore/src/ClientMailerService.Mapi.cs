using System.IO;
using Jalbeno.Core.Interfaces;
using Jalbeno.Framework.Mail;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Core
{
    /// <summary>
    /// Construction, validation and the preparation of attachments for the mail client (MAPI).
    /// </summary>
    public partial class ClientMailerService
    {
        /// <summary>Failures to start the mail client are shown through the message service.</summary>
        public ClientMailerService(IMessageService messageService)
        {
            m_messageService = messageService;
        }

        /// <summary>The mail client needs no settings, so this throws only if validation ever fails.</summary>
        public void ValidateOrThrow()
        {
            ValidationResult result = ValidateSettings();
            if (!result.IsValid)
            {
                throw new DataTypes.Exceptions.ConfigurationException(string.Join(", ", result.ValidationErrors), false);
            }
        }

        /// <summary>
        /// MAPI shows each attachment under its name: attachments without a display name get the name of their file.
        /// </summary>
        private static void TransformAttachments(AttachmentInfo[] attachments)
        {
            foreach (var attachment in attachments)
            {
                if (attachment != null && string.IsNullOrEmpty(attachment.DisplayName))
                {
                    attachment.DisplayName = Path.GetFileName(attachment.FullFileName);
                }
            }
        }
    }
}
