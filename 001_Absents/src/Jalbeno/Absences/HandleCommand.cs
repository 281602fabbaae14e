/*
 * Carries out one command on a leave request from start to finish. handleCommand resolves the
 * signed-in user, loads the stream's current state and turns the outer command into a pure
 * command. RequestApproval first validates the request, builds the approval graph and saves a
 * PersonStatus row to obtain the id. Review, AddApprovers and RemoveApprover take a Permission
 * from GetPermission. After the event store accepts the command, Project aligns the row with the
 * new state and the mails go into the outbox in the same final save. If the event store rejects
 * the command, the row that RequestApproval inserted is removed again.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Absents;
using Absents.App.Handlers;
using Absents.Db;
using Jalbeno.Absences.Core;
using Jalbeno.Data;
using Jalbeno.DataTypes.Enums;
using Permission = Jalbeno.Absences.Core.Permission;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TinyEventStore;
using User = Jalbeno.Data.Models.User;

namespace Jalbeno.Absences;

/// <summary>
/// Runs a command on a leave request: looks up what its decision needs, lets the event store decide and append the
/// events, projects the request into PersonStatus and Absence_LeaveRequestApprover, queues its mails in the Outbox,
/// and saves all of it at once.
/// </summary>
public static class HandleCommand
{
    /// <summary>
    /// Wraps an AbsenceError in the result type that handleCommand returns.
    /// </summary>
    private static FSharpResult<int, AbsenceError> Error(AbsenceError error) => FSharpResult<int, AbsenceError>.NewError(error);

    /// <summary>
    /// Loads contract types and department work areas, so the user handed to createApprovalGraph
    /// carries them. AsSplitQuery runs each collection include as its own SQL query. Answers null
    /// when no user matches.
    /// </summary>
    private static Task<User> LoadUser(JalbenoContext jdb, int userId) =>
        jdb.Users.Include(u => u.Person).ThenInclude(p => p.Contracts).ThenInclude(c => c.ContractType)
            .Include(u => u.Person).ThenInclude(p => p.Contracts).ThenInclude(c => c.ContractDepartments).ThenInclude(d => d.WorkArea)
            .AsSplitQuery().SingleOrDefaultAsync(u => u.UserId == userId);

    /// <summary>
    /// The request is the one with <paramref name="requestId"/>, or the one the command names; a new request
    /// (RequestApproval) gets the id of its PersonStatus row. Answers the id of the request.
    /// </summary>
    public static async Task<FSharpResult<int, AbsenceError>> handleCommand(IServiceProvider sp, int requestId, AbsentApprovalCommand command)
    {
        var db = sp.GetRequiredService<AbsentApprovalWorkflowDb>();
        var jdb = sp.GetRequiredService<JalbenoContext>();
        // Without an HTTP context or signed-in user this is null, and then user is null too.
        var userId = sp.GetService<IHttpContextAccessor>()?.HttpContext?.TryGetCurrentUserId();
        var user = userId == null ? null : await LoadUser(jdb, userId.Value.Item);
        // The person id becomes None when the user is unknown or has no person.
        var header = new PureDecide.AbsentCommandHeader(
            user?.PersonId == null ? null : FSharpOption<PersonId>.Some(PersonId.NewPersonId(user.PersonId.Value)), userId);
        // An id named in the command wins over the parameter: RequestId Some 12 with requestId 5
        // gives 12.
        var id = command.RequestId?.Value ?? requestId;
        // Loaded before the switch, so the permission checks see the request's current approvals.
        var state = await EventStore.store.LoadState(db, id);
        // Stays null for every command except RequestApproval, so later it tells whether a freshly
        // inserted row exists.
        PersonStatus status = null;

        PureAbsentApprovalCommand pure;
        switch (command)
        {
            case AbsentApprovalCommand.RequestApproval request:
            {
                var r = request.Item;
                // The checks run in this order and each returns early. Up to the graph check, no
                // row has been written.
                if (user == null) return Error(AbsenceError.NewForbidden("No user signed in"));
                if (user.PersonId == null) return Error(AbsenceError.NewBadRequest("No person id found"));
                var stored = await db.AbsenceConfigs.AsNoTracking().SingleOrDefaultAsync(c => c.Id == r.configId);
                if (stored == null || !stored.IsActive) return Error(AbsenceError.NewNotFound("Workflow not found"));
                // An empty reason list allows any shift type. Otherwise the requested shift type
                // has to be on the list.
                if (!stored.Data.reasonList.IsEmpty && !stored.Data.reasonList.Contains(r.requestId))
                    return Error(AbsenceError.NewBadRequest($"The reason {r.requestId.Item} is not one of the workflow's reasons"));
                // Start and end on the same day pass; only an end strictly earlier fails.
                if (r.endDate < r.startDate) return Error(AbsenceError.NewBadRequest("The end lies before the start"));
                var period = new Period(r.startDate, r.startDayPart, r.endDate, r.endDayPart);
                // Built before the row is inserted, so a configuration problem leaves no
                // PersonStatus behind.
                var graph = await AbsentApprovalWorkflowInstance.createApprovalGraph(sp, jdb, stored.Data, user, period);
                if (graph.IsError) return Error(AbsenceError.NewWorkflowConfigurationProblem(graph.ErrorValue));
                // The request's PersonStatus row gives the request its id, which is the id of its stream.
                status = new PersonStatus
                {
                    PersonId = user.PersonId.Value, ShiftTypeId = r.requestId.Item, StartDate = r.startDate, EndDate = r.endDate,
                    StartTime = OptionModule.ToNullable(r.startDayPart), EndTime = OptionModule.ToNullable(r.endDayPart),
                    DateOfRequest = DateOnly.FromDateTime(DateTime.Today), IsUserRequest = true, Note = Helper.toRawString(r.comment),
                    ApprovalStatus = eStatusStatus.request,
                };
                db.PersonStatus.Add(status);
                // This save runs ahead of the event store, because the generated PersonStatusId is
                // needed as the new stream id.
                await db.SaveChangesAsync();
                id = status.PersonStatusId;
                // A new id has no stored events, so the decision starts from the default approval
                // state rather than the state loaded above.
                state = Projections.DefaultApproval;
                pure = PureAbsentApprovalCommand.NewCreate(graph.ResultValue.Item1, r, r.configId, stored.Data);
                break;
            }
            case AbsentApprovalCommand.Review review:
                // Reviewers are not gated here; the decision receives the permission along with
                // the review.
                pure = PureAbsentApprovalCommand.NewReview(review.Item2, review.Item3, await GetPermission(sp, state, userId));
                break;
            case AbsentApprovalCommand.Cancel cancel:
                pure = PureAbsentApprovalCommand.NewCancel(cancel.Item2);
                break;
            case AbsentApprovalCommand.AddApprovers add:
                // Only AddApprovers is refused up front; a non-admin never reaches the event
                // store.
                if (!(await GetPermission(sp, state, userId)).IsAdmin) return Error(AbsenceError.NewForbidden("You must be admin to be able to add approvers"));
                pure = PureAbsentApprovalCommand.NewAddApprovers(add.Item2, add.Item3, add.Item4, add.Item5);
                break;
            case AbsentApprovalCommand.RemoveApprover remove:
                pure = PureAbsentApprovalCommand.NewRemoveApprover(remove.Item2, remove.Item3, await GetPermission(sp, state, userId));
                break;
            case AbsentApprovalCommand.ResolvePersonUser resolve:
                pure = PureAbsentApprovalCommand.NewResolvePersonUser(resolve.Item1, resolve.Item2);
                break;
            default:
                return Error(AbsenceError.NewBadRequest("Unknown command"));
        }

        // The event store decides and appends events for the stream id; a rejection comes back as
        // an error value.
        var result = await EventStore.store.HandleCommand(db, CommandEnvelope<int, PureAbsentApprovalCommand, PureDecide.AbsentCommandHeader>.Create(id, pure, header));
        if (result.IsError)
        {
            // Undoes the early save from RequestApproval. Other commands wrote nothing yet.
            if (status != null)
            {
                db.PersonStatus.Remove(status);
                await db.SaveChangesAsync();
            }
            return Error(AbsenceError.NewDomainRuleViolation(result.ErrorValue));
        }

        var commandResult = result.ResultValue;
        // Other commands load the existing row with its approvers, tracked, so Project's changes
        // are saved. If no row exists, projection is skipped but the outbox items are still
        // written.
        status ??= await db.PersonStatus.Include(p => p.Approvers).SingleOrDefaultAsync(p => p.PersonStatusId == id);
        if (status != null) Project(status, commandResult.NewState);
        // Keeps the command's own side effects and appends the mail side effects derived from each
        // new event, in event order.
        var sideEffects = ListModule.Append(commandResult.SideEffects,
            ListModule.Collect(FuncConvert.FromFunc((EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader> e) => SideEffects.getMessageSideEffect(commandResult, e)), commandResult.NewEvents));
        var outbox = sideEffects.Select(x => new OutboxItem { Data = x }).ToList();
        db.OutboxItems.AddRange(outbox);
        // The projection changes and outbox items are written by this single save. Answers the
        // request id, which for RequestApproval is the new row's id.
        await db.SaveChangesAsync();
        return FSharpResult<int, AbsenceError>.NewOk(id);
    }

    /// <summary>What the signed-in user may do on this request: admins of its configuration's modules administer it, its approvers review it.</summary>
    private static async Task<Permission> GetPermission(IServiceProvider sp, AbsenceRequestApproval state, FSharpOption<UserId> userId)
    {
        // With no HTTP context or no user, every right is false.
        var ctx = sp.GetService<IHttpContextAccessor>()?.HttpContext;
        if (ctx == null || userId == null) return new Permission(false, false);
        var permissions = await Absents.Implementation.ConfigApi.getPermissions(ctx);
        var db = sp.GetRequiredService<AbsentApprovalWorkflowDb>();
        // The state's process parameters are read as configuration ids.
        var configIds = state.processParameters.ToList();
        var configs = await db.AbsenceConfigs.AsNoTracking().Where(c => configIds.Contains(c.Id)).ToListAsync();
        // A web admin is always admin. Anyone else needs a grant to modify at least one of the
        // request's configurations.
        var isAdmin = permissions.IsWebAdmin || configs.Any(c => ConfigApi.canModify(permissions, c.Data).IsGranted);
        // Approval rights hold if the user appears in any approval of the request, whatever its
        // node or status.
        return new Permission(isAdmin, state.GetAllApprovals().Any(a => a.UserId.Equals(userId.Value)));
    }

    /// <summary>The request's PersonStatus row follows its state: status, days, note and approvers (matched by user and node).</summary>
    internal static void Project(PersonStatus status, AbsenceRequestApproval state)
    {
        // The row's status follows the request's overall result.
        status.ApprovalStatus = ProjectionHandler.toPersonStatusApprovalStatus(state.result);
        var derived = ProjectionHandler.deriveApprovers(state);
        // Rows are matched on the (user, node) pair. With rows {(u1,n1),(u2,n1)} and derived
        // {(u1,n1),(u3,n2)}: u2 is removed, u1's status is updated and u3 is added.
        status.Approvers.RemoveAll(a => !derived.Any(d => d.UserId.Equals(a.UserId) && d.StageNodeId.Equals(a.StageNodeId)));
        foreach (var d in derived)
        {
            var existing = status.Approvers.FirstOrDefault(a => d.UserId.Equals(a.UserId) && d.StageNodeId.Equals(a.StageNodeId));
            // A new row starts with id 0 and null in its fifth argument, and takes the derived
            // status.
            if (existing == null) status.Approvers.Add(new LeaveRequestApprover(0, d.UserId, d.StageNodeId, status.PersonStatusId, null, d.Status));
            else existing.Status = d.Status;
        }
    }
}
