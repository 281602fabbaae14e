/*
 * Builds one security header policy from the SecurityHeaders configuration section and installs it
 * in the request pipeline. A fixed base set always applies: frame denial, nosniff, a
 * strict-origin-when-cross-origin referrer policy, removal of the Server header and a same-origin
 * opener policy. HSTS and a minimal Content-Security-Policy are added only when their HSTS and CSP
 * subsections enable them.
 */
using NetEscapades.AspNetCore.SecurityHeaders.Headers.ContentSecurityPolicy;

namespace Jalbeno.AppServer.Startup;

public class StrictTransportSecurityOption
{
    public TimeSpan MaxAge { get; set; }
    public bool IncludeSubdomains { get; set; }
    public bool Preload { get; set; }
    public bool Enabled { get; set; }
}

public class ContentSecurityPolicyOption
{
    public bool Enabled { get; set; }
    public bool ReportOnly { get; set; }
}

public static class ConfigureSecurityHeadersMiddlewareExtensions
{
    public static void UseCustomSecurityHeaders(this IApplicationBuilder app, IConfiguration config)
    {
        var contentSecurityPolicyOption = new ContentSecurityPolicyOption();
        var strictTransportSecurityOption = new StrictTransportSecurityOption();
        var section = config.GetSection("SecurityHeaders");
        section.GetSection("CSP").Bind(contentSecurityPolicyOption);
        section.GetSection("HSTS").Bind(strictTransportSecurityOption);


        var headerPolicyCollection = new HeaderPolicyCollection()
            .AddFrameOptionsDeny()
            .AddContentTypeOptionsNoSniff()
            .AddReferrerPolicyStrictOriginWhenCrossOrigin()
            .RemoveServerHeader()
            .AddCrossOriginOpenerPolicy(x => x.SameOrigin());

        if (strictTransportSecurityOption.Enabled)
        {
            // MaxAge is truncated to whole seconds, so 365 days gives 31536000; Preload only takes
            // effect together with IncludeSubdomains.
            var maxAge = (int)strictTransportSecurityOption.MaxAge.TotalSeconds;
            headerPolicyCollection = strictTransportSecurityOption.IncludeSubdomains
                ? (strictTransportSecurityOption.Preload
                    ? headerPolicyCollection.AddStrictTransportSecurityMaxAgeIncludeSubDomainsAndPreload(maxAge)
                    : headerPolicyCollection.AddStrictTransportSecurityMaxAgeIncludeSubDomains(maxAge))
                : headerPolicyCollection.AddStrictTransportSecurityMaxAge(maxAge);
        }

        // This CSP restricts only plugins, form targets and framing, and with ReportOnly set it is
        // sent in report-only form, so violations are reported but not blocked.
        if (contentSecurityPolicyOption.Enabled)
        {
            headerPolicyCollection = headerPolicyCollection.AddContentSecurityPolicy(builder =>
            {
                builder.AddObjectSrc().None();
                builder.AddFormAction().Self();
                builder.AddFrameAncestors().None();
            }, contentSecurityPolicyOption.ReportOnly);
        }


        app.UseSecurityHeaders(headerPolicyCollection);
    }
}
