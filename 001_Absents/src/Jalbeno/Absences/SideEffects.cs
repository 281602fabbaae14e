/*
 * Turns the events produced by an absence-request command into outgoing emails, each wrapped as a
 * SendEmail side effect. getMessageSideEffect is the entry point for one event envelope: it builds
 * the review and request URLs from the request id and dispatches on the payload to the per-event
 * builders. Those builders read approvals and notify-users nodes from the command's new state, so
 * recipients reflect the state after the command. requireRerun separately gathers the
 * workflow-engine events among the new events and asks isRerunNecessary whether the workflow must
 * run again.
 */
namespace Jalbeno.Absences;

using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using TinyEventStore;
using Absents;
using static Jalbeno.Absences.MessageTexts;
using static Absents.AbstractWorkflow;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class SideEffects
{
    /// <summary>
    /// Yields one user id per approval in the new state, in GetAllApprovals order, so a user with
    /// two approvals appears twice.
    /// </summary>
    public static FSharpList<UserId> getAllApprovers(CommandResult<int, AbsenceRequestApproval, AbsenceRequestEvent, AbsenceRequestEventHeader, SideEffect> commandResult)
    {
        return ListModule
            .Map(FuncConvert.FromFunc<Approval, UserId>(_ => _.UserIdValue), commandResult.NewState.GetAllApprovals());
    }
    public static FSharpList<SideEffect> messagesToReviewersWithOtherDecision(
        CommandResult<int, AbsenceRequestApproval, AbsenceRequestEvent, AbsenceRequestEventHeader, SideEffect> commandResult, string reviewUrl)
    {
        // Choose keeps only approvals whose own decision contradicts the final workflow result; a
        // null arm is F# None and drops the approval. A reviewer who rejected a request that was
        // later canceled gets no mail, since only accepted-then-canceled is matched.
        return ListModule
            .Choose(FuncConvert.FromFunc<Approval, FSharpOption<SideEffect>>(x => x switch
            {
                _ when x.ResultValue.IsAccepted &&
                       commandResult.NewState.WorkflowResult.IsRejected =>
                    FSharpOption<SideEffect>.Some(SideEffect.NewSendEmail(Email.New(x.UserIdValue, requestWasRejectedThoughYouAccepted.Subject,
                        requestWasRejectedThoughYouAccepted.Body.Invoke(reviewUrl)))),
                _ when x.ResultValue.IsRejected && commandResult.NewState.WorkflowResult.IsAccepted =>
                    FSharpOption<SideEffect>.Some(SideEffect.NewSendEmail(Email.New(x.UserIdValue, requestWasAcceptedThoughYouRejected.Subject,
                        requestWasAcceptedThoughYouRejected.Body.Invoke(reviewUrl)))),
                _ when x.ResultValue.IsAccepted && commandResult.NewState.WorkflowResult.IsCanceled =>
                    FSharpOption<SideEffect>.Some(SideEffect.NewSendEmail(Email.New(x.UserIdValue, requestWasCanceledThoughYouAccepted.Subject,
                        requestWasCanceledThoughYouAccepted.Body.Invoke(reviewUrl)))),
                _ => null,
            }), commandResult.NewState.GetAllApprovals());
    }
    public static FSharpList<SideEffect> nodeActivated(
    CommandResult<int, AbsenceRequestApproval, AbsenceRequestEvent, AbsenceRequestEventHeader, SideEffect> commandResult,
    NodeId id,
    string reviewUrl)
    {
        // Looks up the first node in the new state with the given id; if none matches, the result
        // is the empty list. An approval node mails an approval request, with that approval's
        // reason, to each of its approvers. A notify-users node sends the info message to each
        // listed user. Other node kinds yield nothing.
        return OptionModule.DefaultValue(FSharpList<SideEffect>.Empty,
            OptionModule.Map(FuncConvert.FromFunc<AbsentApprovalNode, FSharpList<SideEffect>>(x => x.Details switch
            {
                AbsentApprovalNodeDetails.Approval aN => ListModule.Map(FuncConvert.FromFunc<Approval, SideEffect>(x => SideEffect.NewSendEmail(getApprovalRequestedEmail<string>(x.UserIdValue, x.ReasonValue, reviewUrl))), aN.Item.approvals),
                AbsentApprovalNodeDetails.NotifyUsers uN => ListModule.Map(FuncConvert.FromFunc<UserId, SideEffect>(userId => SideEffect.NewSendEmail(
                infoMessage(userId, reviewUrl))), uN.Item.userIds),
                _ => FSharpList<SideEffect>.Empty
            }),
            ListModule.TryFind(FuncConvert.FromFunc<AbsentApprovalNode, bool>(x => x.id.Equals(id)), commandResult.NewState.nodes)));
    }
    public static FSharpList<SideEffect> workflowEvent(
        CommandResult<int, AbsenceRequestApproval, AbsenceRequestEvent, AbsenceRequestEventHeader, SideEffect> commandResult, WorkflowEngineEvent wfEvent, string reviewUrl)
    {
        // Only node events produce mail, and of those only activation, which delegates to
        // nodeActivated with the node id in Item2. Exited, force-stopped, other node event kinds
        // and all non-node engine events return the empty list.
        return wfEvent switch
        {
            _ when wfEvent.IsNodeEvent => ((WorkflowEngineEvent.NodeEvent)wfEvent) switch
            {
                var x => x.Item1 switch
                {
                    _ when x.Item1.IsExited => FSharpList<SideEffect>.Empty,
                    _ when x.Item1.IsForceStopped => FSharpList<SideEffect>.Empty,
                    _ when x.Item1.IsActivated => nodeActivated(commandResult, x.Item2, reviewUrl),
                    _ => FSharpList<SideEffect>.Empty
                },
            },
            _ => FSharpList<SideEffect>.Empty
        };
    }
    /// <summary>
    /// Flattens the user lists of all notify-users nodes in node order, keeping duplicates.
    /// </summary>
    public static FSharpList<UserId> usersToBeNotified(CommandResult<int, AbsenceRequestApproval, AbsenceRequestEvent, AbsenceRequestEventHeader, SideEffect> commandResult)
    {
        return ListModule
            .Collect(FuncConvert.FromFunc<NotifyUsers, FSharpList<UserId>>(_ => _.userIds), ListModule.Map(FuncConvert.FromFunc<Tuple<AbsentApprovalNode, NotifyUsers>, NotifyUsers>(_ => _.Item2), commandResult.NewState.GetNotifyUsersNodes()));
    }
    public static FSharpList<SideEffect> finallyReviewedSideEffects(
        CommandResult<int, AbsenceRequestApproval, AbsenceRequestEvent, AbsenceRequestEventHeader, SideEffect> commandResult, 
        ReviewResult result, 
        string reviewUrl)
    {
        // Every user of every notify-users node is mailed, and a user listed in two nodes gets two
        // mails. The text is the "finally accepted" or "finally rejected" info, by the result.
        var xf = ListModule.Map(FuncConvert.FromFunc<UserId, SideEffect>(userId => SideEffect.NewSendEmail(result.IsAccepted ? infoFinallyAcceptedEmail(userId, reviewUrl) : infoFinallyRejectedEmail(userId, reviewUrl))), ListModule.Collect(FuncConvert.FromFunc<NotifyUsers, FSharpList<UserId>>(_ => _.userIds), ListModule.Map(FuncConvert.FromFunc<Tuple<AbsentApprovalNode, NotifyUsers>, NotifyUsers>(_ => _.Item2), commandResult.NewState.GetNotifyUsersNodes())));
        var message = result == ReviewResult.Accepted ? yourApprovalRequestWasAccepted : yourApprovalRequestWasRejected;
        // The requester's mail comes first, then the mails to reviewers whose decision differs,
        // then the notify-users mails.
        return ListModule.Append(FSharpList<SideEffect>.Cons(emailSideEffect(commandResult.NewState.RequestCreatedBy, message, reviewUrl), messagesToReviewersWithOtherDecision(commandResult, reviewUrl)),
        xf);
    }
    public static FSharpList<SideEffect> finalDecisionChangedSideEffects(
        CommandResult<int, AbsenceRequestApproval, AbsenceRequestEvent, AbsenceRequestEventHeader, SideEffect> commandResult,
        ReviewResult e, string reviewUrl)
    {
        // Picks the changed-to-accepted or changed-to-rejected text once from the new result, so
        // approvers and notified users get the same wording.
        Func<string, FSharpFunc<UserId, SideEffect>> xi = e == ReviewResult.Accepted
            ? url => FuncConvert.FromFunc<UserId, SideEffect>(userId => SideEffect.NewSendEmail(infoFinalDesicionChangedToAcceptedEmail(userId, url)))
            : url => FuncConvert.FromFunc<UserId, SideEffect>(userId => SideEffect.NewSendEmail(infoFinalDesicionChangedToRejectedEmail(userId, url)));
        var xf = ListModule.Map(xi(reviewUrl), usersToBeNotified(commandResult));
        // Every approver is mailed, whatever their own decision was.
        var xa = ListModule.Map(xi(reviewUrl), getAllApprovers(commandResult));
        var message = e == ReviewResult.Accepted ? yourRejectedApprovalRequestWasNowAccepted : yourAcceptedApprovalRequestWasNowRejected;
        // Order is requester, approvers, notified users; for example, two approvals and one
        // notified user give four side effects.
        return ListModule.Append(FSharpList<SideEffect>.Cons(emailSideEffect(commandResult.NewState.RequestCreatedBy, message, reviewUrl), xa),
        xf);
    }
    public static FSharpList<SideEffect> getMessageSideEffect(CommandResult<int, AbsenceRequestApproval, AbsenceRequestEvent, AbsenceRequestEventHeader, SideEffect> commandResult, EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader> x)
    {
        var reqId = commandResult.NewState.Id;
        // The review URL is used for every reviewed or workflow event; only the creation event
        // uses the request URL.
        var reviewUrl = MessageTexts.reviewUrl(reqId);
        var requestUrl = MessageTexts.requestUrl(reqId);
        switch (x.Payload)
        {

            case AbsenceRequestEvent.ApprovalWorkflowCreated created:
                // The creation mails depend only on the event's own data and the request URL, not
                // on the new state.
                return getRequestCreatedEmails(requestUrl, created.Item);
            case AbsenceRequestEvent.FinallyReviewed reviewed:
                return finallyReviewedSideEffects(commandResult, reviewed.Item.Result, reviewUrl);
            case AbsenceRequestEvent.FinalDecisionChanged changed:
                return finalDecisionChangedSideEffects(commandResult, changed.Item.Result, reviewUrl);
            case AbsenceRequestEvent.WorkflowEvent we:
                return workflowEvent(commandResult, we.Item, reviewUrl);
            // Any other payload produces no side effects.
            default:
                return FSharpList<SideEffect>.Empty;
        }
    }
    /// <summary>
    /// Generic over the id, header and side-effect types because only the payloads and the new
    /// workflow state are read.
    /// </summary>
    public static bool requireRerun<a, b, c>(CommandResult<a, AbsenceRequestApproval, AbsenceRequestEvent, b, c> commandResult)
    {
        // Non-workflow payloads map to null, which Choose treats as None, so only engine events
        // reach isRerunNecessary, in the order they were emitted.
        return isRerunNecessary
        (commandResult.NewState.workflowState, ListModule
        .Choose(FuncConvert.FromFunc<EventEnvelope<a, AbsenceRequestEvent, b>, FSharpOption<WorkflowEngineEvent>>(e => e.Payload switch
        {
            AbsenceRequestEvent.WorkflowEvent we => FSharpOption<WorkflowEngineEvent>.Some(we.Item),
            _ => (FSharpOption<WorkflowEngineEvent>)null
        }), commandResult.NewEvents)
        );
    }
}
