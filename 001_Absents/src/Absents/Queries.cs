/*
 * Serves the read side of leave requests: each public property hands back an endpoint built in
 * Implementation.Queries around one of the handler fields here. Handler turns a C# delegate taking
 * the context and the request into the curried F# function those fields hold. The list handlers
 * clamp paging with Paging. myRequestsHandler pages in the database, while MyApprovals loads every
 * request the user approves and pages in memory. GetRequest rebuilds one request from the event
 * store and checks access, and the two single-request handlers differ only in the forReview flag.
 * Request data comes from AbsentApprovalWorkflowDb and person names from JalbenoContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Absents.App.Handlers;
using Absents.Db;
using Absents.DefaultAbsents;
using Jalbeno.Data;
using Jalbeno.DataTypes.Enums;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TsGen;
using static Absents.AbstractWorkflow;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Absents;

/// <summary>What requesters and approvers read about leave requests: their lists, one request, and the requester's activities on the days asked for.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Queries
{
    /// <summary>
    /// Each property returns the static readonly tuple from Implementation.Queries, so repeated
    /// reads give the same instance.
    /// </summary>
    public static Tuple<ApiEndpoint, HttpHandler> getActivitiesAndBasicCastsInPeriod => Implementation.Queries.ActivitiesAndBasicCastsEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> listMyRequests => Implementation.Queries.MyRequestsEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> listMyApprovals => Implementation.Queries.MyApprovalsEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getMyLeaveRequest => Implementation.Queries.MyLeaveRequestEndpoint;
    public static Tuple<ApiEndpoint, HttpHandler> getAbsentApprovalRequestForReview => Implementation.Queries.ApprovalRequestForReviewEndpoint;

    /// <summary>
    /// Id is both the event-store stream id and the PersonStatusId of the request's status row.
    /// </summary>
    [CLIMutable] public sealed record GetApprovalWorkflow(int Id);

    [CLIMutable] public sealed record GetMyRequests(int Page, int PageSize);

    /// <summary>The signed-in user's approvals, a page of them; with OnlyOpen those still waiting for the user's decision.</summary>
    [CLIMutable] public sealed record GetMyApprovalsRequest(int Page, int PageSize, bool OnlyOpen);

    /// <summary>
    /// Both dates are inclusive, because the cast query compares with &gt;= and &lt;=.
    /// </summary>
    [CLIMutable] public sealed record GetActivitiesAndCasts(DateOnly StartDate, DateOnly EndDate);

    /// <summary>
    /// TotalCount counts every matching item, while Items holds only the requested page.
    /// </summary>
    public sealed record PaginatedResult<T>(List<T> Items, int TotalCount, int Page, int PageSize);

    /// <summary>
    /// The optional fields come from nullable columns through OptionModule.OfNullable, so a null
    /// column becomes None.
    /// </summary>
    public sealed record MyRequestListItem(int Id, int ShiftTypeId, DateOnly StartDate, DateOnly EndDate, FSharpOption<TimeOnly> StartTime,
        FSharpOption<TimeOnly> EndTime, eStatusStatus ApprovalStatus, FSharpOption<DateOnly> DateOfRequest);

    /// <summary>
    /// NodeId is the stage node of the signed-in user's approver entry, and MyStatus is that
    /// entry's status.
    /// </summary>
    public sealed record MyApprovalListItem(int Id, int PersonId, string PersonName, int ShiftTypeId, DateOnly StartDate, DateOnly EndDate,
        eStatusStatus ApprovalStatus, NodeId NodeId, PersonApproverStatus MyStatus);

    /// <summary>One request as its requester and its approvers see it, with the nodes the signed-in user may review now.</summary>
    public sealed record AbsentApprovalForReview(int Id, string PersonName, AbsenceRequestApproval Approval, WorkflowResult Result, FSharpList<NodeId> ReviewableNodes);

    public sealed record ActivityAndCast(int ActivityId, DateOnly Date, int ProductionId, int CastId, int RoleId);

    public sealed record ActivitiesAndBasicCastsInPeriod(DateOnly StartDate, DateOnly EndDate, List<ActivityAndCast> Activities);

    /// <summary>
    /// FuncConvert.FromFunc curries the two-argument delegate, so callers apply the context first
    /// and the request second.
    /// </summary>
    internal static FSharpFunc<HttpContext, FSharpFunc<TRequest, Task<FSharpResult<TResponse, AbsenceError>>>> Handler<TRequest, TResponse>(Func<HttpContext, TRequest, Task<FSharpResult<TResponse, AbsenceError>>> handle) =>
        FuncConvert.FromFunc(handle);

    private static FSharpResult<T, AbsenceError> Ok<T>(T value) => FSharpResult<T, AbsenceError>.NewOk(value);

    /// <summary>
    /// A page below 1 becomes 1, and a size outside 1 to 200 falls back to 20. For example, (0,
    /// 500) gives (1, 20) and (3, 50) stays (3, 50).
    /// </summary>
    private static (int Page, int PageSize) Paging(int page, int pageSize) => (Math.Max(page, 1), pageSize is > 0 and <= 200 ? pageSize : 20);

    internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetMyRequests, Task<FSharpResult<PaginatedResult<MyRequestListItem>, AbsenceError>>>> myRequestsHandler =
        Handler<GetMyRequests, PaginatedResult<MyRequestListItem>>(async (ctx, request) =>
        {
            // A missing user or person ends the request with an exception rather than an Error
            // result.
            var personId = ctx.GetUserAndPersonId().Item2.Item;
            var (page, size) = Paging(request.Page, request.PageSize);
            // This query is not run here. It is reused for the page and for the count, which makes
            // two database round trips.
            var requests = ctx.RequestServices.GetRequiredService<AbsentApprovalWorkflowDb>().PersonStatus.AsNoTracking()
                .Where(p => p.PersonId == personId && p.IsUserRequest);
            // The PersonStatusId tie-break gives requests with the same start date a fixed order,
            // so pages don't overlap. Page 3 of size 20 skips 40 rows.
            var items = await requests.OrderByDescending(p => p.StartDate).ThenByDescending(p => p.PersonStatusId).Skip((page - 1) * size).Take(size).ToListAsync();
            return Ok(new PaginatedResult<MyRequestListItem>(items.Select(p => new MyRequestListItem(p.PersonStatusId, p.ShiftTypeId, p.StartDate, p.EndDate,
                OptionModule.OfNullable(p.StartTime), OptionModule.OfNullable(p.EndTime), p.ApprovalStatus, OptionModule.OfNullable(p.DateOfRequest))).ToList(),
                await requests.CountAsync(), page, size));
        });

    /// <summary>The requests the signed-in user approves or is told about, newest first.</summary>
    internal static async Task<FSharpResult<PaginatedResult<MyApprovalListItem>, AbsenceError>> MyApprovals(HttpContext ctx, GetMyApprovalsRequest request)
    {
        var userId = ctx.GetCurrentUserId();
        var (page, size) = Paging(request.Page, request.PageSize);
        // Every status the user approves is loaded with all its approvers. Paging happens later in
        // memory, after the OnlyOpen filter, so the total matches the filtered list.
        var rows = await ctx.RequestServices.GetRequiredService<AbsentApprovalWorkflowDb>().PersonStatus.AsNoTracking().Include(p => p.Approvers)
            .Where(p => p.Approvers.Any(a => a.UserId == userId)).OrderByDescending(p => p.PersonStatusId).ToListAsync();
        // Each approver entry of the user becomes one item, so a user listed twice on one request
        // gives two rows. With OnlyOpen only ActivePending entries remain.
        var mine = rows.SelectMany(p => p.Approvers.Where(a => a.UserId.Equals(userId)).Select(a => (p, a)))
            .Where(x => !request.OnlyOpen || x.a.Status == PersonApproverStatus.ActivePending).ToList();
        // Distinct ids let one query fetch all requester names.
        var personIds = mine.Select(x => x.p.PersonId).Distinct().ToList();
        var names = await ctx.RequestServices.GetRequiredService<JalbenoContext>().Persons.AsNoTracking().Where(p => personIds.Contains(p.PersonId))
            .ToDictionaryAsync(p => p.PersonId, p => p.FirstName + " " + p.LastName);
        // A person missing from the dictionary gives a null PersonName. mine.Count is the total
        // before paging.
        return Ok(new PaginatedResult<MyApprovalListItem>(mine.Skip((page - 1) * size).Take(size).Select(x => new MyApprovalListItem(x.p.PersonStatusId, x.p.PersonId,
            names.GetValueOrDefault(x.p.PersonId), x.p.ShiftTypeId, x.p.StartDate, x.p.EndDate, x.p.ApprovalStatus, x.a.StageNodeId, x.a.Status)).ToList(), mine.Count, page, size));
    }

    /// <summary>
    /// The handler reads only Page and PageSize from the search parameters and passes OnlyOpen as
    /// false, so entries of every status are listed.
    /// </summary>
    internal static readonly FSharpFunc<HttpContext, FSharpFunc<GeneralQueries.UntypedSearchParams, Task<FSharpResult<PaginatedResult<MyApprovalListItem>, AbsenceError>>>> myApprovalsHandler =
        Handler<GeneralQueries.UntypedSearchParams, PaginatedResult<MyApprovalListItem>>((ctx, search) => MyApprovals(ctx, new GetMyApprovalsRequest(search.Page, search.PageSize, false)));

    /// <summary>
    /// One request for its requester (the request's person or who filed it) or, with <paramref name="forReview"/>, for its
    /// approvers, notified users and the admins of its workflow.
    /// </summary>
    private static async Task<FSharpResult<AbsentApprovalForReview, AbsenceError>> GetRequest(HttpContext ctx, GetApprovalWorkflow request, bool forReview)
    {
        var userId = ctx.GetCurrentUserId();
        var db = ctx.RequestServices.GetRequiredService<AbsentApprovalWorkflowDb>();
        // LoadState rebuilds the request from its events. A state that is not Created means no
        // such request, which gives NotFound.
        var state = await Jalbeno.Absences.EventStore.store.LoadState(db, request.Id);
        if (!state.workflowState.IsCreated) return FSharpResult<AbsentApprovalForReview, AbsenceError>.NewError(AbsenceError.NewNotFound($"Request {request.Id} not found"));
        var user = await ctx.RequestServices.GetRequiredService<JalbenoContext>().Users.FindAsync(userId.Item);
        // The user counts as requester if they created the request or if their person is the one
        // it is for. A user without a person matches only the first way.
        var isRequester = state.createdByUserId.Equals(userId) || (user?.PersonId is int p && state.createdForPersonId.Item == p);
        // Without a status row nobody counts as approver. Any entry counts, whatever its status.
        var status = await db.PersonStatus.AsNoTracking().Include(x => x.Approvers).SingleOrDefaultAsync(x => x.PersonStatusId == request.Id);
        var isApprover = status != null && status.Approvers.Any(a => a.UserId.Equals(userId));
        // For review, requesters get no access just by being the requester. The || skips the admin
        // check, and its permission and config queries, when the user is already an approver.
        var allowed = forReview ? isApprover || await IsAdminOf(ctx, db, state) : isRequester;
        if (!allowed) return FSharpResult<AbsentApprovalForReview, AbsenceError>.NewError(AbsenceError.NewForbidden("You are not allowed to see this request"));
        // A missing person gives a null PersonName instead of an error.
        var person = await ctx.RequestServices.GetRequiredService<JalbenoContext>().Persons.FindAsync(state.createdForPersonId.Item);
        // A node is reviewable when it is an approval node whose status is active and which still
        // holds a pending approval by this user. Otherwise the list is empty.
        var reviewable = ListModule.OfSeq(state.nodes.Where(n => n.details is AbsentApprovalNodeDetails.Approval a && state.workflowState.GetNodeStatus(n.id).IsActive
            && a.Item.approvals.Any(x => x.UserId.Equals(userId) && x.Result.IsPending)).Select(n => n.id));
        return Ok(new AbsentApprovalForReview(request.Id, person == null ? null : person.FirstName + " " + person.LastName, state, state.result, reviewable));
    }

    private static async Task<bool> IsAdminOf(HttpContext ctx, AbsentApprovalWorkflowDb db, AbsenceRequestApproval state)
    {
        var permissions = await Implementation.ConfigApi.getPermissions(ctx);
        // processParameters holds the ids of the configurations the request was started with.
        var ids = state.processParameters.ToList();
        var configs = await db.AbsenceConfigs.AsNoTracking().Where(c => ids.Contains(c.Id)).ToListAsync();
        // Web admins pass at once. Otherwise modify rights on any one of those configurations are
        // enough.
        return permissions.IsWebAdmin || configs.Any(c => ConfigApi.canModify(permissions, c.Data).IsGranted);
    }

    /// <summary>
    /// myLeaveRequestHandler and forReviewHandler share GetRequest and differ only in the flag, so
    /// access rules live in one place.
    /// </summary>
    internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetApprovalWorkflow, Task<FSharpResult<AbsentApprovalForReview, AbsenceError>>>> myLeaveRequestHandler =
        Handler<GetApprovalWorkflow, AbsentApprovalForReview>((ctx, request) => GetRequest(ctx, request, false));

    internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetApprovalWorkflow, Task<FSharpResult<AbsentApprovalForReview, AbsenceError>>>> forReviewHandler =
        Handler<GetApprovalWorkflow, AbsentApprovalForReview>((ctx, request) => GetRequest(ctx, request, true));

    /// <summary>The activities the signed-in user's person is cast in on the given days, so a requester sees what an absence touches.</summary>
    internal static readonly FSharpFunc<HttpContext, FSharpFunc<GetActivitiesAndCasts, Task<FSharpResult<ActivitiesAndBasicCastsInPeriod, AbsenceError>>>> activitiesAndCastsHandler =
        Handler<GetActivitiesAndCasts, ActivitiesAndBasicCastsInPeriod>(async (ctx, request) =>
        {
            var personId = ctx.GetUserAndPersonId().Item2.Item;
            // Cancelled casts are left out, and only activities dated inside the inclusive range
            // count, sorted by date.
            var casts = await ctx.RequestServices.GetRequiredService<JalbenoContext>().Casts.AsNoTracking()
                .Where(c => c.PersonId == personId && !c.IsCanceled && c.Activity.Date >= request.StartDate && c.Activity.Date <= request.EndDate)
                .OrderBy(c => c.Activity.Date).Select(c => new ActivityAndCast(c.ActivityId, c.Activity.Date, c.Activity.ProductionId, c.CastId, c.RoleId)).ToListAsync();
            // The response repeats the requested dates so the caller can match it to its query.
            return Ok(new ActivitiesAndBasicCastsInPeriod(request.StartDate, request.EndDate, casts));
        });
}
