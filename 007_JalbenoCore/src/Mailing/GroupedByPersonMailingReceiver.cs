/*
 * A receiver with a fixed person and address, plus a second person set separately through
 * GroupedByPerson, which no constructor fills.
 */
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Mailing
{
    public class GroupedByPersonMailingReceiver : MailingReceiver
    {
        public GroupedByPersonMailingReceiver()
        {
        }

        public GroupedByPersonMailingReceiver(ts_DataPerson receiver, string email)
            : base(receiver, email)
        {
        }

        public ts_DataPerson GroupedByPerson { get; set; }
    }
}
