using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Jalbeno.Core.Settings;
using Jalbeno.Shared.Contracts.Settings;

namespace Jalbeno.ApiServer.Authentication.ApiKey;

/// <summary>
/// Represents an authorization filter that validates API keys.
/// </summary>
public class ApiKeyAuthorizationFilter : IAsyncAuthorizationFilter
{
    private ApiKeyValidator _apiKeyValidator;
    private ILogger<ApiKeyAuthorizationFilter> _logger;
    private ISettingsService _settingsService;

    private const string ApiKeyHeaderName = "X-API-Key";
    
    /// <summary>
    /// Represents an authorization filter that validates API keys.
    /// </summary>
    public ApiKeyAuthorizationFilter(ApiKeyValidator apiKeyValidator, ILogger<ApiKeyAuthorizationFilter> logger,
        ISettingsService settingsService)
    {
        _apiKeyValidator = apiKeyValidator;
        _logger = logger;
        _settingsService = settingsService;
    }

    /// <summary>
    /// Validates the API key of the request unless basic authentication is configured.
    /// </summary>
    public async Task OnAuthorizationAsync(AuthorizationFilterContext context)
    {
        // When the external API settings enable basic authentication, this filter lets every
        // request through and leaves authorization to that scheme.
        if (_settingsService.GetGlobalSettingOrNew<ExternalApiSettings>().UseBasicAuth)
        {
            return;
        }
        
        var apiKey = context.HttpContext.Request.Headers[ApiKeyHeaderName];

        // A missing header gives an empty value, so an absent key and an empty key both end here
        // with 401.
        if (string.IsNullOrEmpty(apiKey))
        {
            _logger.LogError("API key is missing");
            context.Result = new UnauthorizedResult();
            return;
        }
        
        if (!await _apiKeyValidator.IsValidAsync(apiKey!))
        {
            context.Result = new UnauthorizedResult();
        }
    }
}
