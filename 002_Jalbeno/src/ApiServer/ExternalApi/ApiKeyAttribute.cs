using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.ApiServer.Authentication.ApiKey;

/// <summary>
/// Lets the caller in by API key (ApiKeyAuthorizationFilter), unless the external API is set to basic authentication.
/// </summary>
public class ApiKeyAttribute : ServiceFilterAttribute
{
    public ApiKeyAttribute() : base(typeof(ApiKeyAuthorizationFilter))
    {
    }
}
