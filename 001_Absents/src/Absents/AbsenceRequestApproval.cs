/*
 * Holds one leave request as an immutable record and answers questions about it by scanning its
 * node list. The queries pick nodes by the case of their details: StepOf pulls the approval step
 * out of approval nodes, GetAllApprovals flattens their approvals, and GetNotifyUsersNodes pairs
 * each notify node with its payload. IsSinglePendingOrActiveNode combines the node list with the
 * per-node status in workflowState, while AllApprovedBut reads only the results stored in the
 * steps. Equality and hashing run over all twelve fields through one Fields array.
 */
using System;
using System.Collections;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Text.Json.Serialization;
using static Absents.AbstractWorkflow;

namespace Absents;

/// <summary>
/// A leave request as its events leave it (Projections.apply): who asked for whom, for which days and reason, its approval
/// nodes with their reviews, the overall result and the state of the workflow that activates the nodes.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AbsenceRequestApproval : IEquatable<AbsenceRequestApproval>, IStructuralEquatable
{
    /// <summary>
    /// Stores each argument as given, with no checks; the lists are kept by reference, so the
    /// record is only as immutable as the values passed in.
    /// </summary>
    public AbsenceRequestApproval(int userId, ShiftTypeId absentTypeId, FSharpOption<string> description, UserId createdByUserId, PersonId createdForPersonId,
        DateTimeOffset createdAt, Period period, WorkflowResult result, FSharpList<AbsentApprovalNode> nodes, Skippable<FSharpList<Edge>> edges,
        FSharpList<int> processParameters, WorkflowState workflowState)
    {
        this.userId = userId; this.absentTypeId = absentTypeId; this.description = description; this.createdByUserId = createdByUserId;
        this.createdForPersonId = createdForPersonId; this.createdAt = createdAt; this.period = period; this.result = result; this.nodes = nodes;
        this.edges = edges; this.processParameters = processParameters; this.workflowState = workflowState;
    }

    /// <summary>The id of the request (its stream id, which is also the PersonStatusId of its projection).</summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)] public int userId { get; }
    [CompilationMapping(SourceConstructFlags.Field, 1)] public ShiftTypeId absentTypeId { get; }
    [CompilationMapping(SourceConstructFlags.Field, 2)] public FSharpOption<string> description { get; }
    [CompilationMapping(SourceConstructFlags.Field, 3)] public UserId createdByUserId { get; }
    [CompilationMapping(SourceConstructFlags.Field, 4)] public PersonId createdForPersonId { get; }
    [CompilationMapping(SourceConstructFlags.Field, 5)] public DateTimeOffset createdAt { get; }
    [CompilationMapping(SourceConstructFlags.Field, 6)] public Period period { get; }
    [CompilationMapping(SourceConstructFlags.Field, 7)] public WorkflowResult result { get; }
    [CompilationMapping(SourceConstructFlags.Field, 8)] public FSharpList<AbsentApprovalNode> nodes { get; }
    [CompilationMapping(SourceConstructFlags.Field, 9)] public Skippable<FSharpList<Edge>> edges { get; }
    [CompilationMapping(SourceConstructFlags.Field, 10)] public FSharpList<int> processParameters { get; }
    [CompilationMapping(SourceConstructFlags.Field, 11)] public WorkflowState workflowState { get; }

    /// <summary>
    /// Aliases over the camelCase record fields; each returns its field unchanged, so Id is the
    /// same value as userId.
    /// </summary>
    public int Id => userId;
    public WorkflowResult WorkflowResult => result;
    public UserId RequestCreatedBy => createdByUserId;

    /// <summary>
    /// Returns Some(step) only when details is the Approval case and null (F# None) for every other
    /// case, which is why callers filter on s != null before reading Value.
    /// </summary>
    private static FSharpOption<ApprovalStep> StepOf(AbsentApprovalNode node) =>
        node.details is AbsentApprovalNodeDetails.Approval approval ? FSharpOption<ApprovalStep>.Some(approval.Item) : null;

    /// <summary>
    /// First throws InvalidOperationException when no node is a trigger; if several are, the
    /// earliest in list order is returned.
    /// </summary>
    public AbsentApprovalNode GetTriggerNode() => nodes.First(x => x.details.IsTrigger);

    /// <summary>
    /// Flattens the approvals of the approval nodes in node order; other nodes add nothing, and a
    /// request without approval nodes gives an empty list.
    /// </summary>
    public FSharpList<Approval> GetAllApprovals() => ListModule.OfSeq(nodes.Select(StepOf).Where(s => s != null).SelectMany(s => s.Value.approvals));

    /// <summary>
    /// Keeps list order; the cast inside Select cannot fail because the Where has already kept only
    /// the NotifyUsers case.
    /// </summary>
    public FSharpList<Tuple<AbsentApprovalNode, NotifyUsers>> GetNotifyUsersNodes() =>
        ListModule.OfSeq(nodes.Where(x => x.details is AbsentApprovalNodeDetails.NotifyUsers)
            .Select(x => Tuple.Create(x, ((AbsentApprovalNodeDetails.NotifyUsers)x.details).Item)));

    /// <summary>True when the given node is the only approval node whose workflow node is still pending or active.</summary>
    public bool IsSinglePendingOrActiveNode(NodeId nodeId)
    {
        // Gathers the ids of approval nodes whose status in workflowState is pending or active.
        // Example: A active, B pending and C in another status give [A, B], so the answer is false
        // even for A.
        var open = nodes.Where(x => x.details.IsApproval).Select(x => x.id)
            .Where(id => workflowState.GetNodeStatus(id) is var s && (s.IsPending || s.IsActive)).ToList();
        // Needs exactly one open node, and it must equal nodeId; an empty list or a single
        // different id gives false.
        return open.Count == 1 && open[0].Equals(nodeId);
    }

    /// <summary>True when every approval node but the given one has been approved.</summary>
    public bool AllApprovedBut(NodeId nodeId) =>
        nodes.Where(x => !x.id.Equals(nodeId)).Select(StepOf).Where(s => s != null).All(s => s.Value.result.IsApproved);

    /// <summary>
    /// Lists the twelve fields in constructor order; both GetHashCode overloads and all three
    /// Equals overloads read this array, so a field left out here is ignored by equality.
    /// </summary>
    private object[] Fields => new object[] { userId, absentTypeId, description, createdByUserId, createdForPersonId, createdAt, period, result, nodes, edges, processParameters, workflowState };
    public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp);
    public override int GetHashCode() => Structural.Hash(Fields);
    /// <summary>
    /// Equals(object) reaches this with as, so null or a value of another type arrives as null and
    /// yields false.
    /// </summary>
    public bool Equals(AbsenceRequestApproval obj) => obj != null && Structural.Equal(Fields, obj.Fields);
    public bool Equals(object obj, IEqualityComparer comp) => obj is AbsenceRequestApproval a && Structural.Equal(Fields, a.Fields, comp);
    public override bool Equals(object obj) => Equals(obj as AbsenceRequestApproval);
}
