using System.Security.Claims;

namespace Jalbeno.Data.Identity;

public static class ClaimsPrincipalExtensions
{
    /// <summary>The numeric user id of the NameIdentifier claim; null when there is none or it is not a number.</summary>
    public static int? GetJalbenoUserId(this ClaimsPrincipal? principal)
        => int.TryParse(principal?.FindFirst(ClaimTypes.NameIdentifier)?.Value, out var id) ? id : null;
}
