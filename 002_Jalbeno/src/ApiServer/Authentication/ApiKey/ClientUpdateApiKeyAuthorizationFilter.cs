/*
 * Rejects a request with 401 unless its X-API-Key header equals one fixed key, and logs which
 * check failed; it does not consult settings or the user store.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Jalbeno.ApiServer.Authentication.ApiKey;

/// <summary>
/// Filter for client updates.
/// </summary>
public class ClientUpdateApiKeyAuthorizationFilter : IAsyncAuthorizationFilter
{
    private ILogger<ApiKeyAuthorizationFilter> _logger;

    private const string ApiKeyHeaderName = "X-API-Key";
    private const string ApiKey = "<client-update-api-key>";
    
    /// <summary>
    /// Filter for client updates.
    /// </summary>
    public ClientUpdateApiKeyAuthorizationFilter(ILogger<ApiKeyAuthorizationFilter> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Validates the client update API key of the request.
    /// </summary>
    public async Task OnAuthorizationAsync(AuthorizationFilterContext context)
    {
        // A missing header and a header that is present but empty differ only in the log message;
        // both yield 401.
        if(!context.HttpContext.Request.Headers.TryGetValue(ApiKeyHeaderName, out var apiKey))
        {
            _logger.LogError("API key is missing");
            context.Result = new UnauthorizedResult();
            return;
        }
        
        if (string.IsNullOrEmpty(apiKey))
        {
            _logger.LogError("API key is empty");
            context.Result = new UnauthorizedResult();
            return;
        }
        
        // The header values are compared against the constant, so a header sent with several
        // values does not match.
        if (apiKey != ApiKey)
        {
            _logger.LogError("API key wrong");
            context.Result = new UnauthorizedResult();
        }
    }
}
