using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Mailing;

public partial class TemplateMailService
{
    /// <summary>
    /// The person's mail address in the order of the template's account type (null without a person).
    /// </summary>
    private static string GetMailAdressByTemplate(MailInformationTemplate template, ts_DataPerson person)
    {
        return person == null ? null : MailingReceiver.GetMailAddress(person, template.EMailAccountType);
    }
}
