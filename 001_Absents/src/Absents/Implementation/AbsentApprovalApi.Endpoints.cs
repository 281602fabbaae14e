/*
 * Connects the requests of Absents.AbsentApprovalApi to handlers through ApiUtils'
 * mutationEndpoint and queryEndpoint. Handler only turns a C# lambda into a curried F# function
 * whose error type is AbsenceError. The command endpoint passes the command to HandleCommand and
 * logs only successes. The preview loads an active configuration and the user's contracts, then
 * builds an approval graph without storing anything. The cast and activity endpoints resolve the
 * signed-in user's person and query JalbenoContext, and the outbox endpoints come from OutboxApi.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Absents;
using Absents.App.Handlers;
using Absents.Db;
using Absents.DefaultAbsents;
using Jalbeno.Absences;
using Jalbeno.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TsGen;
using static Jalbeno.Absences.ApiUtils;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
using Request = Absents.AbsentApprovalApi;

namespace Absents.Implementation;

/// <summary>The endpoints of Absents.AbsentApprovalApi: commands on leave requests, the preview of a request's approval graph, the requester's casts and the outbox.</summary>
static partial class AbsentApprovalApi
{
    /// <summary>
    /// Adds no behaviour; it only fixes the generic types and converts the delegate.
    /// </summary>
    private static FSharpFunc<HttpContext, FSharpFunc<TRequest, Task<FSharpResult<TResponse, AbsenceError>>>> Handler<TRequest, TResponse>(Func<HttpContext, TRequest, Task<FSharpResult<TResponse, AbsenceError>>> handle) =>
        FuncConvert.FromFunc(handle);

    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> AbsentApprovalCommandEndpoint =
        mutationEndpoint<Request.AbsentApprovalRequest, int>("/api/absent-approval/command", Handler<Request.AbsentApprovalRequest, int>(async (ctx, request) =>
        {
            // A failed result is returned unlogged. The logger is resolved only after a success.
            var result = await HandleCommand.handleCommand(ctx.RequestServices, 0, request.Command);
            if (result.IsOk) Request.LogCommandHandled(request, ctx.RequestServices.GetRequiredService<ILogger<AbsentApprovalCommand>>(), result.ResultValue, 0);
            return result;
        }));

    /// <summary>The approval graph a request of the signed-in user would get, without filing it.</summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> PreviewWorkflowEndpoint =
        mutationEndpoint<RequestAbsentApproval, AbsentApprovalGraph>("/api/absent-approval/preview-workflow", Handler<RequestAbsentApproval, AbsentApprovalGraph>(async (ctx, request) =>
        {
            var db = ctx.RequestServices.GetRequiredService<AbsentApprovalWorkflowDb>();
            var jdb = ctx.RequestServices.GetRequiredService<JalbenoContext>();
            // Only an active configuration qualifies. An inactive or unknown id returns NotFound
            // before the user is even loaded.
            var stored = await db.AbsenceConfigs.AsNoTracking().SingleOrDefaultAsync(c => c.Id == request.configId && c.IsActive);
            if (stored == null) return FSharpResult<AbsentApprovalGraph, AbsenceError>.NewError(AbsenceError.NewNotFound("Workflow not found"));
            // Throws NotAuthenticatedException for an anonymous request.
            var userId = ctx.GetCurrentUserId().Item;
            // Loads the person's contracts with their contract type, and their departments with
            // work area, because building the graph reads them. AsSplitQuery runs the collection
            // includes as separate SQL queries. SingleAsync throws if the user row does not exist.
            var user = await jdb.Users.Include(u => u.Person).ThenInclude(p => p.Contracts).ThenInclude(c => c.ContractType)
                .Include(u => u.Person).ThenInclude(p => p.Contracts).ThenInclude(c => c.ContractDepartments).ThenInclude(d => d.WorkArea)
                .AsSplitQuery().SingleAsync(u => u.UserId == userId);
            // The period is built from the request's dates and day parts. A graph error becomes
            // WorkflowConfigurationProblem, and on success only the first item of the tuple is
            // returned.
            var graph = await AbsentApprovalWorkflowInstance.createApprovalGraph(ctx.RequestServices, jdb, stored.Data, user,
                new Period(request.startDate, request.startDayPart, request.endDate, request.endDayPart));
            return graph.IsError
                ? FSharpResult<AbsentApprovalGraph, AbsenceError>.NewError(AbsenceError.NewWorkflowConfigurationProblem(graph.ErrorValue))
                : FSharpResult<AbsentApprovalGraph, AbsenceError>.NewOk(graph.ResultValue.Item1);
        }));

    /// <summary>
    /// Throws when there is no signed-in user or the user has no person. It keeps casts that are
    /// not canceled and whose activity date falls inside the period, with both ends included: a
    /// period from the 3rd to the 5th includes activities on the 3rd and on the 5th. The list is
    /// ordered by date, and no match gives Ok with an empty list.
    /// </summary>
    private static async Task<FSharpResult<List<CastDto>, AbsenceError>> MyCasts(HttpContext ctx, Period period)
    {
        var personId = ctx.GetUserAndPersonId().Item2.Item;
        var casts = await ctx.RequestServices.GetRequiredService<JalbenoContext>().Casts.AsNoTracking()
            .Where(c => c.PersonId == personId && !c.IsCanceled && c.Activity.Date >= period.startDate && c.Activity.Date <= period.endDate)
            .OrderBy(c => c.Activity.Date).Select(c => new CastDto(c.CastId, c.PersonId, c.Person.FirstName + " " + c.Person.LastName)).ToListAsync();
        return FSharpResult<List<CastDto>, AbsenceError>.NewOk(casts);
    }

    /// <summary>The casts of the signed-in user's person on the days of a planned absence.</summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> PossibleAndActualCastsEndpoint =
        mutationEndpoint<Request.GetPossibleAndActualCastsRequest, List<CastDto>>("/api/casts/get-possible-and-actual-casts",
            Handler<Request.GetPossibleAndActualCastsRequest, List<CastDto>>((ctx, request) => MyCasts(ctx, request.Period)));

    /// <summary>
    /// Goes through MyCasts like the endpoint above, so both return the same casts for the same
    /// period.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> GetMyCastEndpoint =
        mutationEndpoint<Request.GetCastsRequest, List<CastDto>>("/api/casts/get-my-cast", Handler<Request.GetCastsRequest, List<CastDto>>((ctx, request) => MyCasts(ctx, request.Period)));

    /// <summary>The next activities (from today) the signed-in user's person is cast in, at most Take of them.</summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> GeneralUpcomingActivitiesEndpoint =
        mutationEndpoint<Request.UpcomingGeneralActivitiesRequest, List<Tuple<DateOnly, int>>>("/api/activities/get-general-upcoming-activities",
            Handler<Request.UpcomingGeneralActivitiesRequest, List<Tuple<DateOnly, int>>>(async (ctx, request) =>
            {
                // Throws when there is no signed-in user or the user has no person.
                var personId = ctx.GetUserAndPersonId().Item2.Item;
                // Today comes from the server's local clock, and activities dated today count as
                // upcoming.
                var today = DateOnly.FromDateTime(DateTime.Today);
                // Distinct on date and activity means a person cast twice in one activity counts
                // once. Take is applied after sorting by date, so it keeps the earliest ones, and
                // Take 0 yields an empty list.
                var activities = await ctx.RequestServices.GetRequiredService<JalbenoContext>().Casts.AsNoTracking()
                    .Where(c => c.PersonId == personId && !c.IsCanceled && c.Activity.Date >= today).Select(c => new { c.Activity.Date, c.ActivityId }).Distinct()
                    .OrderBy(a => a.Date).Take(request.Take).ToListAsync();
                return FSharpResult<List<Tuple<DateOnly, int>>, AbsenceError>.NewOk(activities.Select(a => Tuple.Create(a.Date, a.ActivityId)).ToList());
            }));

    /// <summary>
    /// A query endpoint, unlike the others here. The Since value is copied into OutboxApi's own
    /// request type before the call.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> OutboxStatisticsEndpoint =
        queryEndpoint<Request.RequestOutboxStatistic, Tuple<List<OutboxItem>, List<OutboxItem>>>("/api/outbox/statistics",
            Handler<Request.RequestOutboxStatistic, Tuple<List<OutboxItem>, List<OutboxItem>>>((ctx, request) =>
                Jalbeno.Absences.Implementation.OutboxApi.GetStatistic(ctx, new Jalbeno.Absences.OutboxApi.RequestOutboxStatistic(request.Since))));

    /// <summary>
    /// Reuses OutboxApi's endpoint and handler pair unchanged.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> GetOutboxEndpoint = Jalbeno.Absences.Implementation.OutboxApi.getOutbox;

    /// <summary>
    /// Reuses OutboxApi's retry endpoint and handler pair unchanged.
    /// </summary>
    internal static readonly Tuple<ApiEndpoint, FSharpFunc<HttpFunc, HttpFunc>> RetryOutboxItemEndpoint = Jalbeno.Absences.Implementation.OutboxApi.retryOutboxItem;
}
