// Stand-in for Microsoft.Exchange.WebServices.Data.MapiPropertyType (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public enum MapiPropertyType { Binary, Boolean, Integer, Long, String, SystemTime }
}
