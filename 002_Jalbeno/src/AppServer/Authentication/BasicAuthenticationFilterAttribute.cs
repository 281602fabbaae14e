using Microsoft.AspNetCore.Mvc.Filters;
using Jalbeno.ApiServer.Authentication.ApiKey;
using Jalbeno.ApiServer.Authentication.BasicAuthentication;
using Jalbeno.Core.Settings;
using Jalbeno.Shared.Contracts.Settings;

namespace Jalbeno.AppServer.Authentication;

/// <summary>
/// Who may call the external API: with ExternalApiSettings.UseBasicAuth the caller sends the name and password of
/// an external-service user as HTTP Basic credentials, otherwise as API key (ApiKeyAuthorizationFilter).
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public class BasicAuthenticationFilterAttribute : Attribute, IAsyncAuthorizationFilter
{
    public async Task OnAuthorizationAsync(AuthorizationFilterContext context)
    {
        var services = context.HttpContext.RequestServices;
        if (!services.GetRequiredService<ISettingsService>().GetGlobalSettingOrNew<ExternalApiSettings>().UseBasicAuth)
            await services.GetRequiredService<ApiKeyAuthorizationFilter>().OnAuthorizationAsync(context);
        else
            await BasicAuthenticationAttribute.CheckCredentials(context);
    }
}
