/*
 * Adds a request extension that wraps its X-Forwarded-* headers in ForwardedHeaderData.
 */
using Microsoft.AspNetCore.Http;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.ApiServer.WebCalendar;

public static class HttpRequestExtensions
{
    [NotNull]
    public static ForwardedHeaderData GetForwardedHeaderData([NotNull] this HttpRequest request)
    {
        return new ForwardedHeaderData(request);
    }
}
