using System.Text;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Jalbeno.ApiServer.Authentication.ApiKey;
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
        {
            await services.GetRequiredService<ApiKeyAuthorizationFilter>().OnAuthorizationAsync(context);
            return;
        }

        var header = context.HttpContext.Request.Headers.Authorization.ToString();
        if (header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)
            && TryDecode(header["Basic ".Length..].Trim(), out var credentials))
        {
            try
            {
                if (await services.GetRequiredService<ApiKeyValidator>().IsValidAsync(credentials)) return;
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        context.HttpContext.Response.Headers.WWWAuthenticate = "Basic realm=\"Jalbeno\"";
        context.Result = new UnauthorizedResult();
    }

    private static bool TryDecode(string base64, out string credentials)
    {
        try
        {
            credentials = Encoding.UTF8.GetString(Convert.FromBase64String(base64));
            return true;
        }
        catch (FormatException)
        {
            credentials = string.Empty;
            return false;
        }
    }
}
