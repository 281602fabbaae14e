// Stand-in for Microsoft.Exchange.WebServices.Data.ItemId (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public class ItemId
    {
        public ItemId(string uniqueId) { UniqueId = uniqueId; }
        public string UniqueId { get; }
        public override string ToString() => UniqueId;
    }
}
