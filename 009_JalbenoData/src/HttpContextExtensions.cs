/*
 * Reads the current user's numeric id from the NameIdentifier claim of an HttpContext, and
 * GetV4User then resolves that id to a user record through ts_evt.DataCache. GetUserId and
 * GetV4User throw ApplicationException for a missing claim, a non-integer value or an unknown
 * user, and GetV4User also throws for a user without a person when checkPerson is set.
 * GetUserIdFromHttpContext reports the same claim problems as null plus a message instead of
 * throwing.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Data;

public static class HttpContextExtensions
{
    public static ts_DataUser GetV4User(this HttpContext context, bool checkPerson = false)
    {
        int id = context.GetUserId();
        var user = 
            ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(id);
        if (user == null)
        {
            throw new ApplicationException($"{id} user not found");
        }

        // Checked only when checkPerson is true; a null PersObject means the user has no linked
        // person.
        if (checkPerson && user.PersObject==null)
        {
            throw new ApplicationException($"{id} user has no person");
        }
        return user;

    }
    public static int GetUserId(this HttpContext context)
    {
        // Takes the first NameIdentifier claim if there are several; e.g. a value of "42" yields
        // 42, while "abc" throws.
        System.Security.Claims.Claim claim = context.User.Claims.FirstOrDefault(x => x.Type == System.Security.Claims.ClaimTypes.NameIdentifier);
        if (claim == null)
            throw new ApplicationException("ClaimTypes.NameIdentifier not found");


        if (!int.TryParse(claim.Value, out var result))
        {
            throw new ApplicationException($"{claim.Value} (ClaimTypes.NameIdentifier) is no type of int");
        }
        return result;
    }

    public static int? GetUserIdFromHttpContext(this HttpContext context, out string message)
    {   
        Claim? claim = context.User.Claims.FirstOrDefault(n => n.Type == ClaimTypes.NameIdentifier);
        if (claim is null)
        {
            message = $"Cant't find claim of Type '{ClaimTypes.NameIdentifier}' in Claims.";
            return null;
        }
            
        if (int.TryParse(claim.Value, out int v))
        {
            message = null;
            return v;
        }
        message = $"'{ClaimTypes.NameIdentifier}' value '{claim.Value}' is not numeric.";
        return null;
    }
}
