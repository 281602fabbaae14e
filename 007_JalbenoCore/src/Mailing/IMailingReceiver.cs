/*
 * One mailing recipient: the person, the address used, whether they are included, and their
 * MailingDeliveryType.
 */
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Mailing
{
    public interface IMailingReceiver
    {
        ts_DataPerson Receiver { get; set; }
        string EMailAddress { get; set; } 
        bool IncludeInMailing { get; set; } 
        MailingDeliveryType DeliveryType { get; set; } 
    }
}
