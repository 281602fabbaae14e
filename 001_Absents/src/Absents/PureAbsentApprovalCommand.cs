/*
 * A closed set of commands on one leave request. Each case carries everything its decision needs,
 * such as the graph, the configuration and the caller's permission, so processing a command needs
 * no further lookups. The base constructor is internal, so only the six nested cases exist. They
 * are built through the New factories, and CaseName gives a fixed label for each case.
 */
using System;
using Jalbeno.Absences.Config;
using Jalbeno.Absences.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Absents.AbstractWorkflow;

namespace Absents;

/// <summary>A command on one leave request with everything its decision needs already looked up (graph, configuration, permissions).</summary>
[Serializable]
public abstract class PureAbsentApprovalCommand
{
    /// <summary>
    /// Internal, so no case can be added outside the assembly.
    /// </summary>
    internal PureAbsentApprovalCommand() { }
    /// <summary>
    /// Returns a fixed label per case. For ReviewStep it is "Review", not the class name.
    /// </summary>
    public abstract string CaseName();

    /// <summary>
    /// Create carries the graph, the filed request and the configuration together with its id.
    /// </summary>
    public static PureAbsentApprovalCommand NewCreate(AbsentApprovalGraph wf, RequestAbsentApproval request, int configId, AbsentApprovalConfig config) => new Create(wf, request, configId, config);
    /// <summary>
    /// The factory is named NewReview, but it builds the ReviewStep class.
    /// </summary>
    public static PureAbsentApprovalCommand NewReview(NodeId nodeId, Review review, Permission permissions) => new ReviewStep(nodeId, review, permissions);
    public static PureAbsentApprovalCommand NewCancel(FSharpOption<string> comment) => new Cancel(comment);
    /// <summary>
    /// rejectionIsFinal and canChangeFinalDecision are stored exactly as given; this class sets no
    /// defaults.
    /// </summary>
    public static PureAbsentApprovalCommand NewAddApprovers(FSharpList<UserId> userIds, bool rejectionIsFinal, FSharpOption<string> noteForApprovers, bool canChangeFinalDecision) =>
        new AddApprovers(userIds, rejectionIsFinal, noteForApprovers, canChangeFinalDecision);
    public static PureAbsentApprovalCommand NewRemoveApprover(NodeId nodeId, UserId userId, Permission permissions) => new RemoveApprover(nodeId, userId, permissions);
    /// <summary>
    /// Carries a person together with a user id.
    /// </summary>
    public static PureAbsentApprovalCommand NewResolvePersonUser(PersonId personId, UserId userId) => new ResolvePersonUser(personId, userId);

    public sealed class Create : PureAbsentApprovalCommand
    {
        internal Create(AbsentApprovalGraph wf, RequestAbsentApproval request, int configId, AbsentApprovalConfig config) { this.wf = wf; this.request = request; this.configId = configId; this.config = config; }
        public AbsentApprovalGraph wf { get; }
        public RequestAbsentApproval request { get; }
        public int configId { get; }
        public AbsentApprovalConfig config { get; }
        public override string CaseName() => "Create";
    }

    public sealed class ReviewStep : PureAbsentApprovalCommand
    {
        internal ReviewStep(NodeId nodeId, Review review, Permission permissions) { this.nodeId = nodeId; this.review = review; this.permissions = permissions; }
        public NodeId nodeId { get; }
        public Review review { get; }
        public Permission permissions { get; }
        public override string CaseName() => "Review";
    }

    public sealed class Cancel : PureAbsentApprovalCommand
    {
        internal Cancel(FSharpOption<string> comment) => this.comment = comment;
        public FSharpOption<string> comment { get; }
        public override string CaseName() => "Cancel";
    }

    public sealed class AddApprovers : PureAbsentApprovalCommand
    {
        internal AddApprovers(FSharpList<UserId> userIds, bool rejectionIsFinal, FSharpOption<string> noteForApprovers, bool canChangeFinalDecision)
        {
            this.userIds = userIds; this.rejectionIsFinal = rejectionIsFinal; this.noteForApprovers = noteForApprovers; this.canChangeFinalDecision = canChangeFinalDecision;
        }
        public FSharpList<UserId> userIds { get; }
        public bool rejectionIsFinal { get; }
        public FSharpOption<string> noteForApprovers { get; }
        public bool canChangeFinalDecision { get; }
        public override string CaseName() => "AddApprovers";
    }

    /// <summary>
    /// The permission passed to NewRemoveApprover as permissions is exposed here as item3.
    /// </summary>
    public sealed class RemoveApprover : PureAbsentApprovalCommand
    {
        internal RemoveApprover(NodeId nodeId, UserId userId, Permission item3) { this.nodeId = nodeId; this.userId = userId; this.item3 = item3; }
        public NodeId nodeId { get; }
        public UserId userId { get; }
        public Permission item3 { get; }
        public override string CaseName() => "RemoveApprover";
    }

    public sealed class ResolvePersonUser : PureAbsentApprovalCommand
    {
        internal ResolvePersonUser(PersonId personId, UserId userId) { this.personId = personId; this.userId = userId; }
        public PersonId personId { get; }
        public UserId userId { get; }
        public override string CaseName() => "ResolvePersonUser";
    }
}
