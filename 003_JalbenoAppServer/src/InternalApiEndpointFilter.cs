/*
 * Endpoint filter that answers 404 for routes under /api/internal unless the host runs in the
 * Development environment; the segment match ignores case, and other paths pass straight through.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Jalbeno.AppServer
{
    public class InternalApiEndpointFilter : IEndpointFilter
    {
        public async ValueTask<object?> InvokeAsync(EndpointFilterInvocationContext context, EndpointFilterDelegate next)
        {
            if (context.HttpContext.Request.Path.StartsWithSegments("/api/internal", StringComparison.OrdinalIgnoreCase))
            {
                var services = context.HttpContext.RequestServices;
                var env = services.GetRequiredService<IWebHostEnvironment>();
                // Any other environment name, staging included, short-circuits before the handler
                // runs.
                if (!env.IsDevelopment())
                    return Results.NotFound();

            }

            var res = await next(context);
            return res;
        }
    }
}
