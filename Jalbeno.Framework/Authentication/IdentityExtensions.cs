using System;
using System.Security.Claims;
using System.Security.Principal;

namespace Jalbeno.Framework.Authentication
{
    public static class IdentityExtensions
    {
        /// <summary>The numeric user id of the identity's NameIdentifier claim; throws if it is absent or not an int.</summary>
        public static int GetUserId(this IIdentity? identity)
        {
            var value = (identity as ClaimsIdentity)?.FindFirst(ClaimTypes.NameIdentifier)?.Value
                ?? throw new ApplicationException("ClaimTypes.NameIdentifier not found");
            return int.TryParse(value, out var id) ? id : throw new ApplicationException($"{value} (ClaimTypes.NameIdentifier) is no type of int");
        }
    }
}
