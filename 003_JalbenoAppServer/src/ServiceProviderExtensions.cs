/*
 * Provides two helpers. One builds an instance of any class from a service provider plus explicit
 * constructor arguments. The other reads the numeric user id from the current user's
 * NameIdentifier claim.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Jalbeno.AppServer;

static class ServiceProviderExtensions
{
    public static T ResolveWith<T>(this IServiceProvider provider, params object[] parameters) where T : class
        => ActivatorUtilities.CreateInstance<T>(provider, parameters);

    /// <summary>
    /// Returns null and sets message when the claim is missing or not an int, for example "abc". On
    /// success it returns the parsed id and message is null.
    /// </summary>
    public static int? GetUserIdFromHttpContext(this HttpContext context, out string? message)
    {
        var useridClaim = context.User.Claims.FirstOrDefault(n => n.Type == ClaimTypes.NameIdentifier);
        if (useridClaim is null)
        {
            message =
                $"Cant't find claim of Type '{ClaimTypes.NameIdentifier}' in Claims.";
            return null;
        }

        if (int.TryParse(useridClaim.Value, out var userid))
        {
            message = null;
            return userid;
        }

        message = $"'{ClaimTypes.NameIdentifier}' value '{useridClaim.Value}' is not numeric.";
        return null;
    }
}
