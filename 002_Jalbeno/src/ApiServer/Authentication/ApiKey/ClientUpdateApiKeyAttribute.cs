using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.ApiServer.Authentication.ApiKey;

/// <summary>
/// Represents a service filter attribute for client update API key.
/// </summary>
public class ClientUpdateApiKeyAttribute : ServiceFilterAttribute
{
    /// <summary>
    /// Represents a service filter attribute for client update API key.
    /// </summary>
    public ClientUpdateApiKeyAttribute() : base(typeof(ClientUpdateApiKeyAuthorizationFilter))
    {
    }
}
