// Stand-in for Microsoft.Exchange.WebServices.Data.Mailbox (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public class Mailbox
    {
        public Mailbox(string smtpAddress) { Address = smtpAddress; }
        public string Address { get; }
        public static implicit operator Mailbox(string smtpAddress) => new Mailbox(smtpAddress);
    }
}
