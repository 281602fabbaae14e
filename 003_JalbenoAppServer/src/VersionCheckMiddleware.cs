/*
 * Middleware that answers 426 with a mismatch message when the Client-Version header differs from
 * the server build number, and lets requests without the header through.
 */
using Microsoft.AspNetCore.Http;
using Jalbeno.DataTypes;

namespace Jalbeno.AppServer;

public class VersionCheckMiddleware
{
    private readonly RequestDelegate _next;

    public VersionCheckMiddleware(RequestDelegate next)
    {
        _next = next;
    }

    public async Task Invoke(HttpContext context)
    {
        var versionHeader = context.Request.Headers["Client-Version"].FirstOrDefault();
        // new Version throws on a malformed header such as "abc", so such a request fails here and
        // never reaches the comparison.
        var attemptedVersion = versionHeader is null
            ? (Version?)null
            : new Version(versionHeader);


        // Version equality compares every component, so "1.2" and "1.2.0" count as a mismatch.
        if (attemptedVersion is not null && attemptedVersion != new Version(Jalbeno.ApiServer.SystemService.BuildInfo.Value.BuildNumber))
        {
            context.Response.StatusCode = StatusCodes.Status426UpgradeRequired;
            await context.Response.WriteAsync($"Backend version ({Jalbeno.ApiServer.SystemService.BuildInfo.Value.BuildNumber}) and Client version ({versionHeader}) mismatch.");
            return;
        }

        await _next(context);
    }
}
