/*
 * Checks a key of the form username:password against the user store and, when it passes, signs the
 * caller in under the external-api scheme. The key is split at its single colon, and the user must
 * exist and be an external service user. The credentials then go to the authentication manager,
 * whose result becomes the claims of the signed-in principal.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Http;
using Jalbeno.Data;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Security;

namespace Jalbeno.ApiServer.Authentication.ApiKey;

/// <summary>
/// Represents a validator for API keys.
/// </summary>
public class ApiKeyValidator
{
    private readonly HttpContext? _httpContext;
    private JalbenoContext _ctx;
    private WebAuthenticationManager _authenticationManager;
    private ILogger<ApiKeyValidator> _logger;

    /// <summary>
    /// Represents a validator for API keys.
    /// </summary>
    public ApiKeyValidator(JalbenoContext ctx, WebAuthenticationManager authenticationManager,
        IHttpContextAccessor httpContextAccessor, ILogger<ApiKeyValidator> logger)
    {
        _ctx = ctx;
        _authenticationManager = authenticationManager;
        _logger = logger;
        
        // Captured once at construction, so the validator only serves the request during which it
        // is resolved.
        _httpContext = httpContextAccessor.HttpContext;
    }
    
    /// <summary>
    /// Checks if the API key is valid.
    /// </summary>
    public async Task<bool> IsValidAsync(string apiKey)
    {
        var httpContext = _httpContext!;
        var usernameAndPassword = apiKey;
        
        // Exactly one colon is required: "svc:pw" passes, while "svc" or "svc:p:w" is rejected, so
        // neither part can contain a colon.
        if (usernameAndPassword.Count(c => c == ':') != 1)
        {
            _logger.LogError("Invalid API key format");
            return false;
        }

        var s = usernameAndPassword.Split(":");
        var username = s[0];
        var password = s[1];
        var apiKeyUser = _ctx.Users.FirstOrDefault(u => u.UserName == username);

        if (apiKeyUser is null)
        {
            _logger.LogError("User not found");
            return false;
        }
        
        // Only external service users may authenticate by key; any other user type is refused
        // before the password is checked.
        if (apiKeyUser.UserType != UserType.ExternalServiceUser)
        {
            _logger.LogError("User is not an external service user");
            return false;
        }
        
        var apiUserClaims = WebAuthenticationManager.GetClaimsForUser(
            await _authenticationManager.Authenticate(username, password, httpContext.GetClientIPAddress())
        );
        var apiKeyPrincipal = new ClaimsPrincipal(new ClaimsIdentity(apiUserClaims, "external-api"));
        await httpContext.SignInAsync("external-api", apiKeyPrincipal);

        return true;
    }
}
