using System.Text;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Jalbeno.ApiServer.Authentication.ApiKey;
using Jalbeno.Core.Settings;
using Jalbeno.Shared.Contracts.Settings;

namespace Jalbeno.ApiServer.Authentication.BasicAuthentication;

/// <summary>
/// With ExternalApiSettings.UseBasicAuth the caller sends the name and password of an external-service user as HTTP
/// Basic credentials; otherwise this filter leaves the decision to the API key ([ApiKey]).
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public class BasicAuthenticationAttribute : Attribute, IAsyncAuthorizationFilter
{
    public async Task OnAuthorizationAsync(AuthorizationFilterContext context)
    {
        var services = context.HttpContext.RequestServices;
        if (services.GetRequiredService<ISettingsService>().GetGlobalSettingOrNew<ExternalApiSettings>().UseBasicAuth)
            await CheckCredentials(context);
    }

    /// <summary>Signs the caller in when the Basic credentials are valid, otherwise answers 401.</summary>
    public static async Task CheckCredentials(AuthorizationFilterContext context)
    {
        var header = context.HttpContext.Request.Headers.Authorization.ToString();
        if (header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)
            && TryDecode(header["Basic ".Length..].Trim(), out var credentials))
        {
            try
            {
                if (await context.HttpContext.RequestServices.GetRequiredService<ApiKeyValidator>().IsValidAsync(credentials)) return;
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
