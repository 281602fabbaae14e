// Stand-in for Microsoft.Exchange.WebServices.Data.OAuthCredentials (EWS Managed API, not served): a bearer token.
namespace Microsoft.Exchange.WebServices.Data
{
    public class OAuthCredentials : ExchangeCredentials
    {
        public OAuthCredentials(string token) { Token = token; }
        public string Token { get; }
    }
}
