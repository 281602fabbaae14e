using System.Collections.Generic;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// Bundles the send parameters with the receivers and the note option.
    /// </summary>
    public partial class MailInformation
    {
        public MailParameter MailParameter { get; set; }

        public IEnumerable<IMailingReceiver> MailReceivers { get; }

        /// <summary>
        /// Führt zum Hinzufügen von Emails in ts_DataComments
        /// </summary>
        public bool AddNote { get; set; } = false;
    }
}
