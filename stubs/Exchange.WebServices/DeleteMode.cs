// Stand-in for Microsoft.Exchange.WebServices.Data.DeleteMode (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public enum DeleteMode { HardDelete, SoftDelete, MoveToDeletedItems }
}
