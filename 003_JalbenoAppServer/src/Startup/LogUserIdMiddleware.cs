/*
 * Middleware that attaches the current user's id as a UserId property to each Serilog event logged
 * while the rest of the pipeline handles the request.
 */
using Microsoft.AspNetCore.Http;
using Serilog.Context;
using static Jalbeno.Data.HttpContextExtensions;
using Jalbeno.Data;

namespace Jalbeno.AppServer.Startup;

public class LogUserIdMiddleware
{
    private readonly RequestDelegate next;

    public LogUserIdMiddleware(RequestDelegate next)
    {
        this.next = next;
    }

    public async Task Invoke(HttpContext context)
    {
        var userId = context.GetUserIdFromHttpContext(out _);

        var dispose = LogContext.PushProperty("UserId", userId);

        await next(context);
        dispose.Dispose();
    }
}
