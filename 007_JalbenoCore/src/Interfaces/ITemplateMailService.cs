using Jalbeno.Core.Mailing;

namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// Mails written from the mail templates of the global settings.
    /// </summary>
    public interface ITemplateMailService
    {
        /// <summary>
        /// The template for the reason (a new one with empty texts when none is set).
        /// </summary>
        MailInformationTemplate GetMailInformationTemplate(EMailReason reason);
    }
}
