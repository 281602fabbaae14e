/*
 * Builds the subscription links for a web calendar profile. It makes a relative link to the Export
 * action and an absolute one whose scheme, host and port come from Referer. UriBuilder then
 * derives webcal and, for https, webcals variants by changing only the scheme. ForwardedHeaderData
 * reads a request's X-Forwarded-Host, -Proto and -Port headers.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.ApiServer.WebCalendar;
using Jalbeno.Framework.Extensions;
using Jalbeno.Shared.Contracts.WebCalendar;

namespace Jalbeno.ApiServer.WebCalendar;

public class LinkBuilder
{
    private readonly HttpRequest m_request;
    private readonly IUrlHelper m_urlHelper;
    private readonly ForwardedHeaderData m_forwardedHeaderData;

    public LinkBuilder(HttpRequest request, IUrlHelper urlHelper)
    {
        m_request = request;
        m_urlHelper = urlHelper;
        m_forwardedHeaderData = request.GetForwardedHeaderData();
    }

    public WebCalendarLinkData GetWebCalendarLinkData(
        WebCalendarProfile calendarProfile,
        WebCalendarSettings webCalendarSettings)
    {
        // Host, port and scheme come from an absolute Referer header, else from this request, so
        // the external links point at the address the caller saw.
        var referer = new Referer(m_request);

        // Without a protocol, Action returns a path-only URL.
        var internalLink = m_urlHelper.Action("Export", "WebCalendar", new { id = calendarProfile.Id, text = "basic.ics" });
        // Passing a protocol makes the URL absolute; the port is always written into the host,
        // even the scheme's default.
        var externalLink = m_urlHelper.Action(
            "Export",
            "WebCalendar",
            new { id = calendarProfile.Id, text = "basic.ics" },
            referer.Scheme,
            $"{referer.Host}:{referer.Port}");

        var urlBuilder = new UriBuilder(externalLink);
        string webcalsLink = string.Empty;

        // webcals is produced only for an https referer scheme, in any letter case; otherwise
        // WebcalsLink stays empty.
        if (referer.Scheme.EqualsIC("https"))
        {
            urlBuilder.Scheme = "webcals";
            webcalsLink = urlBuilder.ToString();
        }

        // Set after the webcals string is taken, so one builder serves both; webcal is always
        // produced.
        urlBuilder.Scheme = "webcal";
        var webcalLink = urlBuilder.ToString();

        var result = new WebCalendarLinkData
        {
            InternalLink = internalLink,
            ExternalLink = externalLink,
            WebcalLink = webcalLink,
            WebcalsLink = webcalsLink
        };

        return result;
    }
}

public class Referer
{
    public string Host { get; set; }

    public int Port { get; set; }

    public string Scheme { get; set; }

    public Referer(HttpRequest request)
    {
        // Only an absolute referer is used; a relative, empty or missing header falls back to
        // the host, port and scheme of this request.
        if (Uri.TryCreate(request.Headers.Referer, UriKind.RelativeOrAbsolute, out var refererUri) && refererUri.IsAbsoluteUri)
        {
            Host = refererUri.Host;
            Port = refererUri.Port;
            Scheme = refererUri.Scheme;
        }
        else
        {
            Host = request.Host.Host;
            // With no port in the Host header, the scheme default is assumed: 443 for HTTPS, 80
            // otherwise.
            Port = request.Host.Port ?? (request.IsHttps ? 443 : 80);
            Scheme = request.Scheme;
        }
    }
}

public class ForwardedHeaderData
{
    public ForwardedHeaderData(HttpRequest request)
    {
        ForwardedHost = request.Headers["X-Forwarded-Host"];
        ForwardedProtocol = request.Headers["X-Forwarded-Proto"];
        ForwardedPort = request.Headers["X-Forwarded-Port"];
    }

    public string ForwardedHost { get; }
    
    public string ForwardedProtocol { get; }
    
    public string ForwardedPort { get; }

    /// <summary>
    /// True only when none of the three headers has a value.
    /// </summary>
    public bool IsEmpty => string.IsNullOrEmpty(ForwardedHost) && string.IsNullOrEmpty(ForwardedProtocol) && string.IsNullOrEmpty(ForwardedPort);
}
