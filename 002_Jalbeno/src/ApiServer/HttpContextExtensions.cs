/*
 * Resolves the caller of a request: GetUserId reads the integer id from the NameIdentifier claim,
 * and GetV4User looks it up in the shared data cache, optionally requiring a person. Any failure
 * throws ApplicationException rather than returning null.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.Linq;
using System.Security.Claims;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.ApiServer
{
    internal static class HttpContextExtensions
    {
        internal static ts_DataUser GetV4User(this HttpContext context, bool checkPerson = false)
        {
            var userId = GetUserId(context);
            var user = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(userId);
            if (user == null)
            {
                throw new ApplicationException($"{userId} user not found");
            }
            // The person check runs only when checkPerson is set, after the user was found.
            if (checkPerson && user.PersObject == null)
            {
                throw new ApplicationException($"{userId} user has no person");
            }
            return user;
        }
        internal static int GetUserId(this HttpContext context)
        {
            // Equals ClaimTypes.NameIdentifier; only the first such claim counts.
            const string NAME_IDENTIFIER = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier";
            var claim = context.User.Claims.FirstOrDefault(x => x.Type == NAME_IDENTIFIER);
            if (claim == null)
            {
                throw new ApplicationException($"ClaimTypes.NameIdentifier not found");
            }
            // "42" yields 42; "abc" or an out-of-range number fails TryParse and throws below.
            if (int.TryParse(claim.Value, out var userId))
            {
                return userId;
            }
            throw new ApplicationException(claim.Value + " (ClaimTypes.NameIdentifier) is no type of int");
        }
    }
}
