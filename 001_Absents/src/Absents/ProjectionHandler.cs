/*
 * Turns an absence request's event history and workflow state into values for the database. It
 * folds events into an approval state, translates between approval results, workflow results and
 * the persisted status enum, and builds approver rows from the approval nodes. evolve replays
 * events through Projections.apply, starting from Projections.DefaultApproval. initializeApprovers
 * and deriveApprovers both read the folded state's nodes and workflow to build
 * LeaveRequestApprover values, and initializeApprovers pairs each one with a Create side effect.
 * mapToDbOperation turns such a side effect into a function that only stages the entity on a
 * DbContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TinyEventStore;
using Microsoft.EntityFrameworkCore;
using static Absents.AbstractWorkflow;
using Jalbeno.DataTypes.Enums;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using DbSideEffect = TinyEventStore.EfUtils.DbSideEffect;

namespace Absents
{
    public static class ProjectionHandler
    {
        /// <summary>
        /// Folds left over the list in order, so each event is applied to the state built from all
        /// earlier events. An empty list returns DefaultApproval unchanged.
        /// </summary>
        public static AbsenceRequestApproval evolve(FSharpList<EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>> events)
        {
            return ListModule.Fold(
                FuncConvert.FromFunc<AbsenceRequestApproval, EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, AbsenceRequestApproval>(
                    (state, evt) => Projections.apply(state, evt)
                    ), Projections.DefaultApproval, events);
        }

        /// <summary>
        /// Only Rejected and Approved carry over. Every other ApprovalResult case becomes Pending,
        /// so this never returns Canceled.
        /// </summary>
        public static WorkflowResult toWorkflowResult(ApprovalResult approval)
        {
            switch (approval.Tag)
            {
                case ApprovalResult.Tags.Rejected:
                    return WorkflowResult.Rejected;
                case ApprovalResult.Tags.Approved:
                    return WorkflowResult.Approved;
                default:
                    return WorkflowResult.Pending;
            }
        }

        /// <summary>
        /// Maps the four workflow results one to one. The default branch catches any other union
        /// case and falls back to Pending.
        /// </summary>
        public static eStatusStatus toPersonStatusApprovalStatus(WorkflowResult approval)
        {
            switch (approval.Tag)
            {
                case WorkflowResult.Tags.Pending:
                    return eStatusStatus.Pending;
                case WorkflowResult.Tags.Approved:
                    return eStatusStatus.Approved;
                case WorkflowResult.Tags.Rejected:
                    return eStatusStatus.Rejected;
                case WorkflowResult.Tags.Canceled:
                    return eStatusStatus.Canceled;
                default:
                    return eStatusStatus.Pending;
            }
        }

        /// <summary>
        /// Reverses toPersonStatusApprovalStatus, except that Created also maps to Pending. A round
        /// trip therefore turns Created into Pending. Any other enum value returns null, which F#
        /// reads as None, so callers must treat it as an absent status.
        /// </summary>
        public static FSharpOption<WorkflowResult> toWorkflowApprovalStatus(eStatusStatus approval)
        {
            switch (approval)
            {
                case eStatusStatus.Pending:
                    return FSharpOption<WorkflowResult>.Some(WorkflowResult.Pending);
                case eStatusStatus.Created:
                    return FSharpOption<WorkflowResult>.Some(WorkflowResult.Pending);
                case eStatusStatus.Approved:
                    return FSharpOption<WorkflowResult>.Some(WorkflowResult.Approved);
                case eStatusStatus.Rejected:
                    return FSharpOption<WorkflowResult>.Some(WorkflowResult.Rejected);
                case eStatusStatus.Canceled:
                    return FSharpOption<WorkflowResult>.Some(WorkflowResult.Canceled);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns an F# function that stages its argument on the context with Add, Update or
        /// Remove, chosen by the side effect. The entity is only tracked here and is written when
        /// the caller saves the DbContext. The value is cast to object so the non-generic DbContext
        /// overloads are used. Each lambda returns null, which is how F# unit is represented. Any
        /// unmatched side effect yields a function that does nothing.
        /// </summary>
        public static FSharpFunc<a, Unit> mapToDbOperation<a>(DbContext db, DbSideEffect dbse)
        {
            switch (dbse)
            {
                case var expr when expr.Equals(DbSideEffect.Create):
                    return FSharpFunc<a, Unit>.FromConverter(x => {
                        db.Add((object)x);
                        return null;
                    });

                case var expr when expr.Equals(DbSideEffect.Update):
                    return FSharpFunc<a, Unit>.FromConverter(x => {
                        db.Update((object)x);
                        return null;
                    });

                case var expr when expr.Equals(DbSideEffect.Delete):
                    return FSharpFunc<a, Unit>.FromConverter(x => {
                        db.Remove((object)x);
                        return null;
                    });

                default:
                    return FSharpFunc<a, Unit>.FromConverter(_ => null);
            }
        }

        /// <summary>
        /// A final decision takes precedence over the node's state: Rejected and Approved map
        /// directly. Only an undecided approval looks at the node status, where Active gives
        /// ActivePending and Pending or any other status gives Pending.
        /// </summary>
        public static PersonApproverStatus toPersonApproverStatus(ApprovalResult approval, WorkflowNodeStatus nodeStatus)
        {
            switch (approval.Tag)
            {
                case ApprovalResult.Tags.Rejected:
                    return PersonApproverStatus.Rejected;
                case ApprovalResult.Tags.Approved:
                    return PersonApproverStatus.Approved;
                default:
                    switch (nodeStatus.Tag)
                    {
                        case WorkflowNodeStatus.Tags.Pending:
                            return PersonApproverStatus.Pending;
                        case WorkflowNodeStatus.Tags.Active:
                            return PersonApproverStatus.ActivePending;
                        default:
                            return PersonApproverStatus.Pending;
                    }
            }
        }

        /// <summary>
        /// The pipeline runs from the innermost call outward. Choose keeps only nodes whose details
        /// are Approval and pairs each with its step. Collect flattens every step's approvals into
        /// (node, approval) pairs. Map builds one approver per pair, and the outer map tags each
        /// one with Create. Only the event's type is checked, and the approvers are built from
        /// state, so state should already reflect the workflow being created.
        /// </summary>
        public static FSharpList<Tuple<LeaveRequestApprover, DbSideEffect>> initializeApprovers(AbsenceRequestApproval state, EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader> e)
        {
            var payload = e.Payload;
            AbsentApprovalWorkflowCreated workflowCreated;

            switch (payload)
            {
                case var expr when expr.IsApprovalWorkflowCreated:
                    var approvalWorkflowCreated = (AbsenceRequestEvent.ApprovalWorkflowCreated)payload;
                    workflowCreated = approvalWorkflowCreated.Item;
                    break;

                default:
                    // Any event other than ApprovalWorkflowCreated stops here with an exception,
                    // so callers must pass only that event type.
                    throw new Exception("Invalid event type");
            }

            return ListModule.Map<LeaveRequestApprover, Tuple<LeaveRequestApprover, DbSideEffect>>(
                FSharpFunc<LeaveRequestApprover, Tuple<LeaveRequestApprover, DbSideEffect>>.FromConverter(
                    x => new Tuple<LeaveRequestApprover, DbSideEffect>(x, DbSideEffect.Create)),

                ListModule.Map<Tuple<AbsentApprovalNode, Approval>, LeaveRequestApprover>(
                    FSharpFunc<Tuple<AbsentApprovalNode, Approval>, LeaveRequestApprover>.FromConverter(
                        tupledArg =>
                        {
                            // Each approver gets zeros in its first and fourth arguments and no
                            // string value. Only the user id, node id and status come from the
                            // workflow state.
                            var node = tupledArg.Item1;
                            var approval = tupledArg.Item2;

                            // Derive node status from workflow state
                            var nodeStatus = state.workflow.workflow.GetNodeStatus(node.nodeId);

                            // Construct a new LeaveRequestApprover based on the approval
                            var newApprover = new LeaveRequestApprover(
                                0,
                                approval.UserIdValue,
                                node.nodeId,
                                0,
                                FSharpOption<string>.None,
                                toPersonApproverStatus(approval.ResultValue, nodeStatus));
                            // Node status is looked up again for every approval, so all approvers
                            // of the same node share one status. Their own result can still
                            // override it.
                            return newApprover;
                        })
                        ,
                        ListModule.Collect(
                            FSharpFunc<Tuple<AbsentApprovalNode, ApprovalStep>, FSharpList<Tuple<AbsentApprovalNode, Approval>>>.FromConverter(
                                tupledArg =>
                                {
                                    var node = tupledArg.Item1;
                                    var step = tupledArg.Item2;

                                    return ListModule.Map<Approval, Tuple<AbsentApprovalNode, Approval>>(
                                        FSharpFunc<Approval, Tuple<AbsentApprovalNode, Approval>>.FromConverter(
                                            x => new Tuple<AbsentApprovalNode, Approval>(node, x)
                                        ),
                                        step.approvals
                                    );
                                }),
                            ListModule.Choose(
                                FSharpFunc<AbsentApprovalNode, FSharpOption<Tuple<AbsentApprovalNode, ApprovalStep>>>.FromConverter(
                                    x =>
                                    {
                                        switch (x.details)
                                        {
                                            case var expr when expr.IsApproval:
                                                var approval = (AbsentApprovalNodeDetails.Approval)expr;
                                                return FSharpOption<Tuple<AbsentApprovalNode, ApprovalStep>>.Some(
                                                    new Tuple<AbsentApprovalNode, ApprovalStep>(x, approval.approvalStep));

                                            // Returning null here means None to F#, so Choose
                                            // drops nodes that are not approval nodes.
                                            default:
                                                return null;
                                        }
                                    }),
                                state.nodes
                            )
                        )
                    )
                );
        }

        /// <summary>
        /// Builds the same approvers as initializeApprovers, but without checking an event and
        /// without side-effect tags. The result has one approver per approval of each Approval
        /// node, in node order. Other nodes add nothing, and an empty node list gives an empty
        /// result.
        /// </summary>
        public static FSharpList<LeaveRequestApprover> deriveApprovers(AbsenceRequestApproval state)
        {
            // Extract approvers from the updated workflow
            return ListModule.Collect(FSharpFunc<AbsentApprovalNode, FSharpList<LeaveRequestApprover>>.FromConverter(x =>
            {
                switch (x.details)
                {
                    case var expr when expr.IsApproval:
                        var approval = (AbsentApprovalNodeDetails.Approval)expr;
                        // Node status is read per approval from state.workflow, so approvers under
                        // one node get the same node status. Their own ApprovalResult still takes
                        // precedence in toPersonApproverStatus.
                        return ListModule.Map<Approval, LeaveRequestApprover>(
                            FSharpFunc<Approval, LeaveRequestApprover>.FromConverter(approvalStep =>
                            {
                                // Derive node status from workflow state
                                var nodeStatus = state.workflow.workflow.GetNodeStatus(x.nodeId);

                                // Construct a new LeaveRequestApprover based on the approval
                                return new LeaveRequestApprover(
                                    0,
                                    approvalStep.UserIdValue,
                                    x.nodeId,
                                    0,
                                    FSharpOption<string>.None,
                                    toPersonApproverStatus(approvalStep.ResultValue, nodeStatus));
                            }),
                            approval.approvalStep.approvals);

                    default:
                        return FSharpList<LeaveRequestApprover>.Empty;
                }
            }), state.nodes);
        }
    }
}
