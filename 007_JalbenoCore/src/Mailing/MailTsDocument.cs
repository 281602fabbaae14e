/*
 * Receiver tied to a document. With no explicit address, EMailAddress is looked up from the person
 * by AccountType, which defaults to SortNumber.
 */
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Document;

namespace Jalbeno.Core.Mailing
{
    public class MailTsDocument : MailingReceiver
    {
        public MailTsDocument(ts_DataPerson person, TsDocument document, EMailAccountType accountType = EMailAccountType.SortNumber)
            : base(person, null)
        {
            Document = document;
            AccountType = accountType;
        }

        public TsDocument Document { get; }
    }
}
