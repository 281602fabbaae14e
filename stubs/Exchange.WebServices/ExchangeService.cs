// Stand-in for Microsoft.Exchange.WebServices.Data.ExchangeService (EWS Managed API, not served): a connection to the
// in-memory stand-in server (ExchangeStore); nothing is sent over the network.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    public class ExchangeService
    {
        public ExchangeService() : this(ExchangeVersion.Exchange2013_SP1) { }
        public ExchangeService(ExchangeVersion requestedServerVersion) { RequestedServerVersion = requestedServerVersion; }

        public ExchangeVersion RequestedServerVersion { get; }
        public Uri Url { get; set; }
        public ExchangeCredentials Credentials { get; set; }
        public bool UseDefaultCredentials { get; set; }
        public ImpersonatedUserId ImpersonatedUserId { get; set; }
        public bool TraceEnabled { get; set; }
        public TraceFlags TraceFlags { get; set; } = TraceFlags.All;

        // The stand-in server answers for every address; the callback is asked about the https address it would use.
        public void AutodiscoverUrl(string emailAddress, AutodiscoverRedirectionUrlValidationCallback validateRedirectionUrlCallback)
        {
            var domain = emailAddress.Substring(emailAddress.IndexOf('@') + 1);
            var url = "https://autodiscover." + domain + "/EWS/Exchange.asmx";
            if (validateRedirectionUrlCallback != null && !validateRedirectionUrlCallback(url))
                throw new ServiceResponseException($"The redirection to '{url}' was refused.");
            Url = new Uri(url);
        }
    }
}
