/*
 * Rebuilds the state of an absence request approval by folding its event stream. init builds the
 * first AbsenceRequestApproval from the creation event, and apply takes the current state and one
 * event envelope and returns a new state record. Most event kinds change only one or two fields
 * and copy the rest through the positional constructor, so the argument order there must match the
 * record's. updateNode and updateApprovalNode rewrite nodes by id inside the immutable node list,
 * and predecessorsAreCompleted checks a node's incoming edges against node statuses. The default
 * properties feed DefaultApproval, a placeholder state.
 */
using System;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Operators = Microsoft.FSharp.Core.Operators;
using TinyEventStore;
using static Absents.AbstractWorkflow;

namespace Absents
{
    public static partial class Projections
    {
        internal static ShiftTypeId DefaultShiftTypeId { get; } = ShiftTypeId.NewShiftTypeId(-1);

        /// <summary>
        /// A null FSharpOption is how F# represents None, so this default means no note at all.
        /// </summary>
        internal static FSharpOption<string> EmptyNote { get; } = null;

        internal static UserId DefaultUserId { get; } = UserId.NewUserId(-1);

        internal static PersonId DefaultPersonId { get; } = PersonId.NewPersonId(-1);

        internal static WorkflowResult DefaultResult { get; } = WorkflowResult.Pending;

        internal static FSharpList<AbsentApprovalNode> DefaultNodes { get; } = ListModule.Empty<AbsentApprovalNode>();

        internal static DateTimeOffset DefaultTimestamp { get; } = DateTimeOffset.MinValue;

        internal static Skippable<FSharpList<Edge>> SkippedEdges { get; } = Skippable<FSharpList<Edge>>.Skip;

        internal static FSharpList<int> EmptyIndexes { get; } = ListModule.Empty<int>();

        internal static WorkflowState DefaultWorkflowState { get; } = WorkflowState.zero;

        /// <summary>
        /// Placeholder state with a zero id, minimum dates and timestamp, a Pending result, no
        /// nodes, skipped edges and a zero workflow state. It is built once and shared, and apply
        /// returns new records rather than changing the one it receives.
        /// </summary>
        public static AbsenceRequestApproval DefaultApproval { get; } =
            new(
                0,
                DefaultShiftTypeId,
                EmptyNote,
                DefaultUserId,
                DefaultPersonId,
                DefaultTimestamp,
                new Period(DateOnly.MinValue, null, DateOnly.MinValue, null),
                DefaultResult,
                DefaultNodes,
                SkippedEdges,
                EmptyIndexes,
                DefaultWorkflowState);

        /// <summary>
        /// Returns true when every node with an edge into node is Completed. It keeps the edges
        /// whose edgeTo is node's id, maps each one to the node in nodes whose NodeId equals its
        /// edgeFrom, and then tests them all. With edges A→C and B→C, C is ready only when both A
        /// and B are Completed. A node with no incoming edges gives true, because ForAll on an
        /// empty list is true. List.Find throws if an edge's edgeFrom names no node in the list.
        /// </summary>
        public static bool predecessorsAreCompleted<a>(FSharpList<a> nodes, FSharpList<Edge> edges, IWorkflowNode node) where a : IWorkflowNode =>
            ListModule.ForAll(
                FuncConvert.FromFunc((a x) => x.Status.Equals(WorkflowNodeStatus.Completed)), ListModule.Map(FuncConvert.FromFunc((Edge x) => ListModule.Find(FuncConvert.FromFunc((a n) => n.NodeId.Equals(x.edgeFrom)), nodes)),
                    ListModule.Filter(FuncConvert.FromFunc((Edge e) => e.edgeTo.Equals(node.NodeId)), edges)));

        /// <summary>
        /// Returns a new list in the same order, with every node whose id equals id replaced by
        /// updater's result. If no node matches, the content is unchanged; if ids repeat, all
        /// matching nodes are updated.
        /// </summary>
        public static FSharpList<AbsentApprovalNode> updateNode(FSharpList<AbsentApprovalNode> nodes, AbstractWorkflow.NodeId id, FSharpFunc<AbsentApprovalNode, AbsentApprovalNode> updater) =>
            ListModule.Map(FuncConvert.FromFunc((AbsentApprovalNode x) => x.id.Equals(id) ? updater.Invoke(x) : x), nodes);

        /// <summary>
        /// Like updateNode, but only matching nodes whose details are an Approval step are touched.
        /// The step goes through updater and the node is rebuilt, keeping its id, createdAt and
        /// ConfigNodeId. Matching nodes of any other kind are returned as they are.
        /// </summary>
        public static FSharpList<AbsentApprovalNode> updateApprovalNode(FSharpList<AbsentApprovalNode> nodes, AbstractWorkflow.NodeId id,
            FSharpFunc<ApprovalStep, ApprovalStep> updater) =>
            ListModule.Map(
                FuncConvert.FromFunc((AbsentApprovalNode x) => x.id.Equals(id)
                    ? x.details is AbsentApprovalNodeDetails.Approval approval
                        ? new AbsentApprovalNode(x.id,
                            AbsentApprovalNodeDetails.NewApproval(updater.Invoke(approval.Item)), x.createdAt,
                            x.ConfigNodeId)
                        : x
                    : x), nodes);

        /// <summary>
        /// Builds the first state from the stream's creation event. The stream id becomes the
        /// state's first field, which apply reads back as userId, and the event timestamp becomes
        /// createdAt. The result starts as Pending, the edges as Skip and the workflow state at
        /// zero.
        /// </summary>
        public static AbsenceRequestApproval init(EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader> evt)
        {
            if (evt.Payload is AbsenceRequestEvent.ApprovalWorkflowCreated approvalWorkflowCreated)
                return new AbsenceRequestApproval(
                    evt.StreamId,
                    approvalWorkflowCreated.Item.absentTypeId,
                    approvalWorkflowCreated.Item.description,
                    approvalWorkflowCreated.Item.createdByUserId,
                    approvalWorkflowCreated.Item.createdForPersonId,
                    evt.Timestamp,
                    approvalWorkflowCreated.Item.period,
                    WorkflowResult.Pending,
                    approvalWorkflowCreated.Item.nodes,
                    Skippable<FSharpList<Edge>>.Skip,
                    approvalWorkflowCreated.Item.processParameters,
                    WorkflowState.zero);
            // Any other payload has no state to start from, so this throws; apply's default branch
            // relies on this as well.
            throw new System.Exception("Unexpected event");
        }

        public static AbsenceRequestApproval apply(AbsenceRequestApproval state,
            EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader> evt)
        {
            // The header's principal is the one who caused the event; only the reviewed branch
            // uses it, to find that principal's own approval entry.
            var principalId = evt.Header.principalId;
            switch (evt.Payload)
            {
                // Workflow events change only workflowState, which workflowEvolve advances by one
                // event; every other field is copied.
                case AbsenceRequestEvent.WorkflowEvent workflow:
                    return new AbsenceRequestApproval(state.userId, state.absentTypeId, state.description,
                        state.createdByUserId, state.createdForPersonId, state.createdAt, state.period, state.result,
                        state.nodes, state.edges, state.processParameters, AbstractWorkflow.workflowEvolve(state.workflowState, workflow.Item));
                // Appends the new node at the end of the list, keeping insertion order, and
                // rebuilds the workflow state from its processedEvents alone.
                case AbsenceRequestEvent.ApprovalNodeAdded approvalNodeAdded:
                    return new AbsenceRequestApproval(state.userId, state.absentTypeId, state.description,
                        state.createdByUserId, state.createdForPersonId, state.createdAt, state.period, state.result,
                        Operators.op_Append(state.nodes, ListModule.Singleton(approvalNodeAdded.Item1)), state.edges,
                        state.processParameters, new WorkflowState(state.workflowState.processedEvents));
                case AbsenceRequestEvent.ApprovalStepReviewed reviewed:
                {
                    // Item1 is the reviewed node's id and Item2 the review. In that approval node,
                    // each approval whose user, wrapped as a PrincipalId, equals the event's
                    // principal gets the event timestamp, the converted result and the comment;
                    // other approvals stay as they are. The step's own result is set to the same
                    // converted result whether or not any approval matched, so the latest review
                    // decides the step.
                    var reviewResult = reviewed.Item2;
                    return new AbsenceRequestApproval(state.userId, state.absentTypeId, state.description,
                        state.createdByUserId, state.createdForPersonId, state.createdAt, state.period, state.result,
                        updateNode(state.nodes, reviewed.Item1,
                            FuncConvert.FromFunc((AbsentApprovalNode node) =>
                                node.details is AbsentApprovalNodeDetails.Approval step
                                    ? new AbsentApprovalNode(node.id,
                                        AbsentApprovalNodeDetails.NewApproval(
                                            new ApprovalStep(
                                                ListModule.Map(FuncConvert.FromFunc((Approval x) =>
                                                    PrincipalId.NewUserId(x.UserIdValue).Equals(principalId)
                                                        ? new Approval(x.UserIdValue, x.ReasonValue,
                                                            FSharpOption<DateTimeOffset>.Some(evt.Timestamp),
                                                            reviewResultToApprovalResult(reviewResult.result),
                                                            reviewResult.comment)
                                                        : x), step.Item.approvals),
                                                step.Item.noteForApprovers,
                                                step.Item.reviewers,
                                                step.Item.canImmediatelyChangeDecision,
                                                step.Item.rejectionIsFinal,
                                                reviewResultToApprovalResult(reviewResult.result))),
                                        node.createdAt, node.ConfigNodeId)
                                    : node)),
                        state.edges, state.processParameters, state.workflowState);
                }
                // Cancellation sets the overall result to Canceled and has the workflow state
                // cancel its pending nodes; the node list itself is copied unchanged.
                case { IsWorkflowCanceled: true }:
                    return new AbsenceRequestApproval(state.userId, state.absentTypeId, state.description,
                        state.createdByUserId, state.createdForPersonId, state.createdAt, state.period,
                        WorkflowResult.Canceled, state.nodes, state.edges, state.processParameters,
                        state.workflowState.CancelAllPendingNodes());
                // This event carries nothing the projection keeps, so the state is returned as is.
                case { IsApprovalStepExecuted: true }:
                    return state;
                // A final review replaces only the overall result, converting the review result
                // first to an approval result and then to a workflow result.
                case AbsenceRequestEvent.FinallyReviewed result:
                    return new AbsenceRequestApproval(state.userId, state.absentTypeId, state.description,
                        state.createdByUserId, state.createdForPersonId, state.createdAt, state.period,
                        WorkflowResult.FromApprovalResult(reviewResultToApprovalResult(result.Item.result)), state.nodes, state.edges,
                        state.processParameters, state.workflowState);
                // A changed final decision overwrites the result in the same way, so whichever of
                // these two events comes last wins.
                case AbsenceRequestEvent.FinalDecisionChanged changed:
                    return new AbsenceRequestApproval(state.userId, state.absentTypeId, state.description,
                        state.createdByUserId, state.createdForPersonId, state.createdAt, state.period,
                        WorkflowResult.FromApprovalResult(reviewResultToApprovalResult(changed.Item.result)), state.nodes, state.edges,
                        state.processParameters, state.workflowState);
                // Item1 is the person and Item2 the user found for them; the change is applied to
                // every approval node, not to one node id.
                case AbsenceRequestEvent.PersonUserResolved personUserResolved:
                    UserId resolvedUser = personUserResolved.Item2;
                    PersonId personId = personUserResolved.Item1;
                    // For an approval node, TryFind looks for the person among the reviewers. None
                    // is null in F# interop, so the type pattern fails and the node stays
                    // unchanged. On a match, a Pending approval for the resolved user is appended,
                    // with the first match's added reason and no timestamp or comment. Every
                    // reviewer entry for that person is then removed, so the same event applied
                    // again finds nothing and adds nothing.
                    FSharpFunc<AbsentApprovalNode, AbsentApprovalNode> updater = FuncConvert.FromFunc((AbsentApprovalNode node) =>
                        node is { details: AbsentApprovalNodeDetails.Approval approval }
                            ? ListModule.TryFind(FuncConvert.FromFunc((Tuple<PersonId, ApprovalAddedReason> x) => x.Item1.Equals(personId)), approval.Item.reviewers) is
                                FSharpOption<Tuple<PersonId, ApprovalAddedReason>> found
                                ? new AbsentApprovalNode(node.id,
                                    AbsentApprovalNodeDetails.NewApproval(
                                        new ApprovalStep(Operators.op_Append(approval.Item.approvals,
                                                ListModule.Singleton(new Approval(resolvedUser, found.Value.Item2, null, ApprovalResult.Pending, null))),
                                            approval.Item.noteForApprovers,
                                            ListModule.Filter(FuncConvert.FromFunc((Tuple<PersonId, ApprovalAddedReason> x) => !x.Item1.Equals(personId)), approval.Item.reviewers),
                                            approval.Item.canImmediatelyChangeDecision, approval.Item.rejectionIsFinal, approval.Item.result)),
                                    node.createdAt, node.ConfigNodeId)
                                : node
                            : node);
                    return new AbsenceRequestApproval(state.userId, state.absentTypeId, state.description,
                        state.createdByUserId, state.createdForPersonId, state.createdAt, state.period, state.result,
                        ListModule.Map(updater, state.nodes), state.edges, state.processParameters,
                        state.workflowState);
                // Item1 is the approval to add and Item2 the target node id. The approval goes to
                // the end of that step's list, so a second approval for the same user is kept as a
                // separate entry.
                case AbsenceRequestEvent.ApprovalAdded approvalAdded:
                {
                    var approval = approvalAdded.Item1;
                    var nodeId = approvalAdded.Item2;
                    return new AbsenceRequestApproval(state.userId, state.absentTypeId, state.description,
                        state.createdByUserId, state.createdForPersonId, state.createdAt, state.period, state.result,
                        updateApprovalNode(state.nodes, nodeId,
                            FuncConvert.FromFunc((ApprovalStep approvalStep) => new ApprovalStep(
                                Operators.op_Append(approvalStep.approvals, ListModule.Singleton(approval)),
                                approvalStep.noteForApprovers,
                                approvalStep.reviewers,
                                approvalStep.canImmediatelyChangeDecision,
                                approvalStep.rejectionIsFinal,
                                approvalStep.result))),
                        state.edges,
                        state.processParameters,
                        state.workflowState);
                }
                // Removes every approval in the step whose user equals Item1, so duplicate entries
                // go together; removing a user who has no approval leaves the step unchanged.
                case AbsenceRequestEvent.ApprovalRemoved approvalRemoved:
                {
                    var userId = approvalRemoved.Item1;
                    var nodeId = approvalRemoved.Item2;
                    return new AbsenceRequestApproval(state.userId, state.absentTypeId, state.description,
                        state.createdByUserId, state.createdForPersonId, state.createdAt, state.period, state.result,
                        updateApprovalNode(state.nodes, nodeId,
                            FuncConvert.FromFunc((ApprovalStep approvalStep) => new ApprovalStep(
                                ListModule.Filter(FuncConvert.FromFunc((Approval x) => !x.UserIdValue.Equals(userId)), approvalStep.approvals),
                                approvalStep.noteForApprovers,
                                approvalStep.reviewers,
                                approvalStep.canImmediatelyChangeDecision,
                                approvalStep.rejectionIsFinal,
                                approvalStep.result))),
                        state.edges,
                        state.processParameters,
                        state.workflowState);
                }
                default:
                    if (evt.Payload.Tag == 5 || evt.Payload.Tag == 6)
                        throw new System.Exception("todo");
                    // Any remaining payload goes to init, which rebuilds the state from a creation
                    // event and throws for every other kind.
                    return init(evt);
            }
        }
    }
}
