/*
 * Declares mail operations: sending a MailInformation, optionally with a converter chosen per
 * receiver, rewriting HTML mail text, looking up a named mailer service, and reading mail
 * templates.
 */
using Jalbeno.Core.Mailing;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Mail;

namespace Jalbeno.Core.Interfaces;

public interface IMailingService
{
    void SendMails([NotNull] MailInformation mailInformation);

    /// <summary>
    /// The HTML is passed by ref, so the caller's text may be rewritten, and a list of attachments
    /// is returned alongside it.
    /// </summary>
    List<AttachmentInfo> ReplaceImagesInHtmlMailText([NotNull] ref string html);

    /// <summary>
    /// The converter factory may be null and takes each receiver together with the mail
    /// information.
    /// </summary>
    void SendMails([NotNull] MailInformation mailInformation, [CanBeNull] Func<IMailingReceiver, MailInformation, IConverter> converterFunc);

    [CanBeNull]
    IMailerService GetMailerService(string name, IAdditionalSmtpSettings additionalSmtpSettings);

    MailInformationTemplateList GetMailInformationTemplateList();

    MailInformationTemplate GetMailInformationTemplates(EMailReason reason);
}
