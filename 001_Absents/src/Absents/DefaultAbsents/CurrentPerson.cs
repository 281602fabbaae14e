using System;
using Absents.App.Handlers;
using Jalbeno.Data;
using Jalbeno.DataTypes.Exceptions;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Absents.DefaultAbsents;

/// <summary>The signed-in user of a request and the person that user account belongs to.</summary>
public static class CurrentPerson
{
    /// <summary>Throws NotAuthenticatedException without a signed-in user and NotFoundException when the user has no person.</summary>
    public static Tuple<UserId, PersonId> GetUserAndPersonId(this HttpContext ctx)
    {
        var userId = ctx.GetCurrentUserId();
        var user = ctx.RequestServices.GetRequiredService<JalbenoContext>().Users.Find(userId.Val);
        if (user?.PersonId == null) throw new NotFoundException($"User {userId.Val} has no person");
        return Tuple.Create(userId, PersonId.NewPersonId(user.PersonId.Value));
    }
}
