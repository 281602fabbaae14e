using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Jalbeno.Data;
using Jalbeno.Security;

namespace Jalbeno.ApiServer.Authentication.ApiKey;

/// <summary>
/// Signs in the external caller of an [Authorize] route (_api/v1) by its API key ("name:password" of an external-service
/// user in the X-API-Key header), checked by the <see cref="ApiKeyValidator"/> as on the external API's other routes.
/// The check runs in a scope of its own, so that the request's scoped UserPermissions are made after the sign-in.
/// </summary>
public class ApiKeyAuthenticationHandler : AuthenticationHandler<AuthenticationSchemeOptions>
{
    public const string SchemeName = "external-api-key";

    private readonly IServiceScopeFactory _scopeFactory;

    public ApiKeyAuthenticationHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder,
        IServiceScopeFactory scopeFactory) : base(options, logger, encoder)
    {
        _scopeFactory = scopeFactory;
    }

    protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        string? apiKey = Request.Headers["X-API-Key"];
        if (string.IsNullOrEmpty(apiKey))
        {
            return AuthenticateResult.NoResult();
        }

        using var scope = _scopeFactory.CreateScope();
        if (!await scope.ServiceProvider.GetRequiredService<ApiKeyValidator>().IsValidAsync(apiKey))
        {
            return AuthenticateResult.Fail("Invalid API key");
        }

        var userName = apiKey.Split(':')[0];
        var user = await scope.ServiceProvider.GetRequiredService<JalbenoContext>().Users.SingleAsync(u => u.UserName == userName);
        var principal = new ClaimsPrincipal(new ClaimsIdentity(WebAuthenticationManager.GetClaimsForUser(user), SchemeName));
        return AuthenticateResult.Success(new AuthenticationTicket(principal, SchemeName));
    }
}
