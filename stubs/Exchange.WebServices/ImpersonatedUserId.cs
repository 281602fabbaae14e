// Stand-in for Microsoft.Exchange.WebServices.Data.ImpersonatedUserId (EWS Managed API, not served): the mailbox a
// service acts for.
namespace Microsoft.Exchange.WebServices.Data
{
    public class ImpersonatedUserId
    {
        public ImpersonatedUserId() { }
        public ImpersonatedUserId(ConnectingIdType idType, string id) { IdType = idType; Id = id; }
        public ConnectingIdType IdType { get; set; }
        public string Id { get; set; }
    }
}
