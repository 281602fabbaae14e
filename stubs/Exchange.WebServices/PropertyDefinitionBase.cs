// Stand-in for Microsoft.Exchange.WebServices.Data.PropertyDefinitionBase (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public abstract class PropertyDefinitionBase
    {
    }
}
