/*
 * Links persons on pending absence requests to newly created users and resolves each request's
 * matches. Execute gathers new users and in-progress user-request statuses, pairs matching persons
 * with user ids per request, then resolves the collected requests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Hangfire;
using Hangfire.Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;
using Microsoft.FSharp.Collections;
using Jalbeno.Data;
using Jalbeno.Data.Core;
using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;
using User = Jalbeno.Data.Models.User;

namespace Absents;

public static partial class ResolvePersonUsers
{
    
    public static async Task Execute(PerformContext ctx)
    {
        using var scope = Serilog.Log.Logger.CreateCtxScope(ctx);
        
        var newUsers = await JalbenoSql.GetAllNewUsers();
        var absentRequests = await GetAbsentRequests(scope);

        // quick collections of requestId and requestUserId and List of personIds that need resolvation
        var requestIdsWhereUserCanBeResolved = new System.Collections.Generic.List<Tuple<int, FSharpList<Tuple<PersonId, UserId>>>>();

        foreach (var personStatus in absentRequests)
        {
            var personsFromRequestForResolve
                = JalbenoSql.GetPersonsNeedToBeResolve(personStatus.AbsentsId);

            // Keeps a person only if some new user shares its PersonId; persons 5 and 7 with only
            // 7 among new users leave just 7.
            var personIds = personsFromRequestForResolve.Select(z => new Absents.PersonId(z))
                .Where(z => newUsers.Any(w => w.PersonId == z.Item)).ToList();

            if (personIds.Any())
            {
                // Each person takes the Id of the first new user with that PersonId, so duplicate
                // PersonIds among new users resolve to the earliest.
                var personList = ListModule.OfSeq(personIds.Select(z =>
                    Tuple.Create(z, new Absents.UserId(newUsers.First(w => w.PersonId == z.Item).Id))));

                requestIdsWhereUserCanBeResolved.Add(Tuple.Create(personStatus.RequestId, personList));
            }
        }

        // Runs after all requests are scanned, awaiting each resolution in turn rather than in
        // parallel.
        foreach (var request in requestIdsWhereUserCanBeResolved)
        {
            await ResolveRequestPersonUsers(scope, request.Item1, request.Item2);
        }
    }

    /// <summary>
    /// Reads statuses from the JalbenoContext in the given scope.
    /// </summary>
    private static async Task<List<PersonStatus>> GetAbsentRequests(IServiceScope scope)
    {
        var context = scope.ServiceProvider.GetService<JalbenoContext>();
        var result = await context
            .PersonStatuses
            .Where(z => z.ApprovalStatus == Jalbeno.DataTypes.Enums.eStatusStatus.InProgress)
            .Where(z => z.IsUserRequest)
            .ToListAsync();

        return result;
    }
}
