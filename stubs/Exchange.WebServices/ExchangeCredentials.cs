// Stand-in for Microsoft.Exchange.WebServices.Data.ExchangeCredentials (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public abstract class ExchangeCredentials
    {
    }
}
