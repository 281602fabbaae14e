// Stand-in for Microsoft.Exchange.WebServices.Data.AutodiscoverRedirectionUrlValidationCallback (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public delegate bool AutodiscoverRedirectionUrlValidationCallback(string redirectionUrl);
}
