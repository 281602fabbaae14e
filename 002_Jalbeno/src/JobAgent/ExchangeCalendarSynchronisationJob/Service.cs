/*
 * Helpers for creating an Exchange service connection. ConnectToService passes its arguments to
 * the impersonation variant with both trailing arguments null, and
 * RedirectionUrlValidationCallback approves a redirection URL only when its scheme is https.
 */
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Extensions.Logging;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.ExchangeWebService.Authentication;

namespace Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob;

public static partial class Service
{
    internal static bool RedirectionUrlValidationCallback(string redirectionUrl)
    {
        bool result = false;
        // A malformed string makes the Uri constructor throw UriFormatException instead of
        // returning false.
        var  redirectionUri = new Uri(redirectionUrl);

        if (redirectionUri.Scheme == "https")
        {
            result = true;
        }

        return result;
    }

    public static ExchangeService ConnectToService([NotNull] ExchangeConnectionData connectionData, ILogger logger)
    {
        return ConnectToServiceWithImpersonation(connectionData, logger, null, null);
    }
}
