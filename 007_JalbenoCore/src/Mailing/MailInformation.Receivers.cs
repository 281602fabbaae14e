using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Core.Mailing
{
    public partial class MailInformation
    {
        /// <summary>A mailing of the given parameters to the given receivers (none when null).</summary>
        public MailInformation(MailParameter mailParameter, IEnumerable<IMailingReceiver> mailReceivers)
        {
            MailParameter = mailParameter;
            MailReceivers = mailReceivers?.ToList() ?? new List<IMailingReceiver>();
        }
    }
}
