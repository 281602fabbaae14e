/*
 * Decides a command on an event-sourced leave request without touching storage. The result is
 * either an error message or a list of events, each paired with one header, plus side effects.
 * Create is accepted only while the request does not exist, and every other command needs an
 * existing request. Refuse and Emit build the two result shapes, and Emit never adds side effects.
 * Create, ReviewStep, AddApprovers and RemoveApprover hand off to other methods of this partial
 * class, which build their own results.
 */
namespace Jalbeno.Absences;

using System;
using Absents;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TinyEventStore;
using Decision = Microsoft.FSharp.Core.FSharpResult<System.Tuple<Microsoft.FSharp.Collections.FSharpList<System.Tuple<Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>>, Microsoft.FSharp.Collections.FSharpList<Absents.SideEffect>>, string>;

public static partial class PureDecide
{
    /// <summary>
    /// Any decision that is not Approve maps to Rejected.
    /// </summary>
    public static ReviewResult decisionToResult(ApprovalDecision decision) => decision.IsApprove ? ReviewResult.Approved : ReviewResult.Rejected;

    private static Decision Refuse(string message) => Decision.NewError(message);

    /// <summary>
    /// Every event gets the same header. With no events this returns Ok with two empty lists, which
    /// means the command is accepted but changes nothing.
    /// </summary>
    private static Decision Emit(AbsenceRequestEventHeader header, params AbsenceRequestEvent[] events) =>
        Decision.NewOk(Tuple.Create(ListModule.OfSeq(Array.ConvertAll(events, e => Tuple.Create(e, header))), FSharpList<SideEffect>.Empty));

    /// <summary>
    /// Decides a command on a leave request in its current state: the events to store (each with the header naming who caused
    /// it) and the side effects, or why the command is refused. It changes nothing itself.
    /// </summary>
    public static Decision decide(AbsenceRequestApproval state, CommandEnvelope<int, PureAbsentApprovalCommand, AbsentCommandHeader> command)
    {
        // The header is built for every command. The user id is a result, and on its error side
        // that text becomes the refusal message in the branches that need a user.
        var header = new AbsenceRequestEventHeader(command.Header.GetPrincipalId());
        var userId = command.Header.GetUserId();
        if (command.Command is PureAbsentApprovalCommand.Create create)
        {
            // A second Create on the same stream is refused instead of starting the workflow
            // again.
            if (state.workflowState.IsCreated) return Refuse("Request already created");
            return userId.IsError ? Refuse(userId.ErrorValue) : CreateWorkflowFromConfig(command, create.wf, create.request, create.configId, create.config, userId, null);
        }
        // Any command other than Create on a stream that was never created is refused here, before
        // the switch.
        if (!state.workflowState.IsCreated) return Refuse("Request not found");
        switch (command.Command)
        {
            case PureAbsentApprovalCommand.ReviewStep review:
            {
                if (userId.IsError) return Refuse(userId.ErrorValue);
                // The node is searched by id in state.nodes. A missing node comes back as a null
                // option, which the next check turns into a refusal that names the id.
                var node = ListModule.TryFind(FuncConvert.FromFunc<AbsentApprovalNode, bool>(x => x.id.Equals(review.nodeId)), state.nodes);
                if (node == null) return Refuse($"Node '{review.nodeId.item}' not found");
                if (!node.Value.details.IsApproval) return Refuse("Not an approval node");
                return ReviewApprovalStep(state, header, review.review, review.permissions, review.nodeId, userId.ResultValue,
                    FSharpResult<AbsentApprovalNode, string>.NewOk(node.Value), null);
            }
            case PureAbsentApprovalCommand.Cancel cancel:
                if (userId.IsError) return Refuse(userId.ErrorValue);
                // Only the user who created the request may cancel it. This check runs before the
                // already-canceled check, so another user is told they are not the requester even
                // if the request is already canceled.
                if (!userId.ResultValue.Equals(state.createdByUserId)) return Refuse("Only the requester can cancel the request");
                if (state.result.IsCanceled) return Refuse("Request already canceled");
                return Emit(header, AbsenceRequestEvent.NewWorkflowCanceled(cancel.comment));
            case PureAbsentApprovalCommand.AddApprovers add:
                if (userId.IsError) return Refuse(userId.ErrorValue);
                return AddApprovers(state, command, header, add.userIds, add.rejectionIsFinal, add.noteForApprovers, add.canChangeFinalDecision, userId, null);
            // Unlike the other branches, no user id is resolved before handing off; the raw
            // command is passed on.
            case PureAbsentApprovalCommand.RemoveApprover:
                return RemoveApprover(state, header, command.Command, null);
            case PureAbsentApprovalCommand.ResolvePersonUser resolve:
            {
                // Only a person still waiting for a user on some approval node becomes an approver.
                var waiting = ListModule.Exists(FuncConvert.FromFunc<AbsentApprovalNode, bool>(x =>
                    x.details is AbsentApprovalNodeDetails.Approval a && ListModule.Exists(FuncConvert.FromFunc<Tuple<PersonId, ApprovalAddedReason>, bool>(r => r.Item1.Equals(resolve.personId)), a.Item.reviewers)), state.nodes);
                // If the person waits on no approval node, the command still succeeds but with no
                // events. For example, resolving a person who is not listed among any node's
                // reviewers stores nothing, so a repeated resolve is a harmless no-op.
                return waiting ? Emit(header, AbsenceRequestEvent.NewPersonUserResolved(resolve.personId, resolve.userId)) : Emit(header);
            }
            default:
                // Reached for any command case not matched above.
                return Refuse("Unknown command");
        }
    }
}
