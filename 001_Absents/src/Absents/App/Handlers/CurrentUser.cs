using System.Linq;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Core;
using Jalbeno.DataTypes.Exceptions;

namespace Absents.App.Handlers;

/// <summary>The signed-in user of a request, read from its NameIdentifier claim.</summary>
public static class CurrentUser
{
    /// <summary>None when the request has no signed-in user or the claim is not a number.</summary>
    public static FSharpOption<UserId> TryGetCurrentUserId(this HttpContext ctx)
    {
        var claim = ctx.User?.Claims.FirstOrDefault(c => c.Type == ClaimTypes.NameIdentifier);
        return claim != null && int.TryParse(claim.Value, out var id) ? FSharpOption<UserId>.Some(UserId.NewUserId(id)) : null;
    }

    /// <summary>Throws NotAuthenticatedException when the request has no signed-in user.</summary>
    public static UserId GetCurrentUserId(this HttpContext ctx) =>
        ctx.TryGetCurrentUserId()?.Value ?? throw new NotAuthenticatedException();
}
