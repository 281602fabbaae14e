// Stand-in for Microsoft.Exchange.WebServices.Data.BasePropertySet (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public enum BasePropertySet { IdOnly, FirstClassProperties }
}
