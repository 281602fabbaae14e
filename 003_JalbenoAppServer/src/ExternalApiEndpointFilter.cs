/*
 * Endpoint filter that answers 404 for requests under /_api whenever the global external API
 * setting is not enabled, and passes every other request on unchanged.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Jalbeno.Core.Settings;
using Jalbeno.Shared.Contracts.Settings;

namespace Jalbeno.AppServer
{
    public class ExternalApiEndpointFilter : IEndpointFilter
    {
        public async ValueTask<object?> InvokeAsync(EndpointFilterInvocationContext context, EndpointFilterDelegate next)
        {
            if (context.HttpContext.Request.Path.StartsWithSegments("/_api", StringComparison.OrdinalIgnoreCase))
            {
                var services = context.HttpContext.RequestServices;
                // A fresh scope is created so the settings service is resolved for this call alone
                // and disposed when the method returns.
                using var scope = services.CreateScope();
                var settingsService = scope.ServiceProvider
                    .GetRequiredService<ISettingsService>();
                var apiSettings = settingsService.GetGlobalSettingOrNew<ExternalApiSettings>();
                // Returning here skips next, so the endpoint handler never runs.
                if(!apiSettings.Enabled)
                    return Results.NotFound();

            }

            var res = await next(context);
            return res;
        }
    }
}
