/*
 * Rebuilds an absence-request approval state by folding a list of event envelopes into a default
 * approval record, then turns that state into approver rows. Small function objects are handed to
 * F# list functions. One chain keeps approval-step nodes, expands each step into node/approval
 * pairs, builds an approver row per pair and tags every row with a Create side effect. Status
 * converters translate between approval results, workflow results and the stored enum status.
 * mapToDbOperation turns a side-effect tag into an Add, Update or Remove call on the DbContext it
 * is given.
 */
using System;
using System.Diagnostics;
using Absents;
using static Absents.AbstractWorkflow;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Jalbeno.DataTypes.Enums;
using TinyEventStore;

namespace Jalbeno.Absences;

[CompilationMapping(SourceConstructFlags.Module)]
public static class ProjectionHandler
{
  /// <summary>
  /// Two-argument folder used by evolve; it delegates each step to Projections.apply and keeps no
  /// state of its own, so one shared instance serves every fold.
  /// </summary>
  [Serializable]
  internal sealed class ApplyEventFunction : OptimizedClosures.FSharpFunc<AbsenceRequestApproval, EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, AbsenceRequestApproval>
  {
    internal static readonly ApplyEventFunction ApplyInstance = new ApplyEventFunction();

    [DebuggerNonUserCode]
    internal ApplyEventFunction()
    {
    }

    public override AbsenceRequestApproval Invoke(AbsenceRequestApproval state, EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader> evt)
    {
      return Projections.apply(state, evt);
    }
  }

  /// <summary>
  /// Holds the DbContext it was created with and marks each value it receives for insertion;
  /// returning null yields F# unit.
  /// </summary>
  [Serializable]
  internal sealed class AddEntityFunction<T> : FSharpFunc<T, Unit>
  {
    public DbContext db;

    [DebuggerNonUserCode]
    internal AddEntityFunction(DbContext db)
    {
      this.db = db;
    }

    /// <summary>
    /// The value is passed as object, so the context resolves the entity type from the runtime type
    /// of x rather than from T.
    /// </summary>
    public override Unit Invoke(T x)
    {
      db.Add((object)x);
      return null;
    }
  }

  [Serializable]
  internal sealed class UpdateEntityFunction<T> : FSharpFunc<T, Unit>
  {
    public DbContext db;

    [DebuggerNonUserCode]
    internal UpdateEntityFunction(DbContext db)
    {
      this.db = db;
    }

    public override Unit Invoke(T x)
    {
      db.Update((object)x);
      return null;
    }
  }

  [Serializable]
  internal sealed class RemoveEntityFunction<T> : FSharpFunc<T, Unit>
  {
    public DbContext db;

    [DebuggerNonUserCode]
    internal RemoveEntityFunction(DbContext db)
    {
      this.db = db;
    }

    public override Unit Invoke(T x)
    {
      db.Remove((object)x);
      return null;
    }
  }

  /// <summary>
  /// Returned by mapToDbOperation for any side-effect tag other than Create, Update or Delete;
  /// calling it changes nothing.
  /// </summary>
  [Serializable]
  internal sealed class NoOpFunction<T> : FSharpFunc<T, Unit>
  {
    internal static readonly NoOpFunction<T> NoOpInstance = new NoOpFunction<T>();

    [DebuggerNonUserCode]
    internal NoOpFunction()
    {
    }

    public override Unit Invoke(T x)
    {
      return null;
    }
  }

  /// <summary>
  /// Last step of initializeApprovers, pairing every approver row with the Create side effect.
  /// </summary>
  [Serializable]
  internal sealed class CreateApproverFunction : FSharpFunc<LeaveRequestApprover, Tuple<LeaveRequestApprover, EfUtils.DbSideEffect>>
  {
    internal static readonly CreateApproverFunction CreateApproverInstance = new CreateApproverFunction();

    [DebuggerNonUserCode]
    internal CreateApproverFunction()
    {
    }

    public override Tuple<LeaveRequestApprover, EfUtils.DbSideEffect> Invoke(LeaveRequestApprover x)
    {
      return new Tuple<LeaveRequestApprover, EfUtils.DbSideEffect>(x, EfUtils.DbSideEffect.Create);
    }
  }

  /// <summary>
  /// Builds one approver row from a node/approval pair, reading the node's status from the captured
  /// state so a pending approval can be shown as active or waiting.
  /// </summary>
  [Serializable]
  internal sealed class ApproverFromApprovalFunction : FSharpFunc<Tuple<AbsentApprovalNode, Approval>, LeaveRequestApprover>
  {
    public AbsenceRequestApproval state;

    [DebuggerNonUserCode]
    internal ApproverFromApprovalFunction(AbsenceRequestApproval state)
    {
      this.state = state;
    }

    public override LeaveRequestApprover Invoke(Tuple<AbsentApprovalNode, Approval> tupledArg)
    {
      AbsentApprovalNode node = tupledArg.Item1;
      Approval approval = tupledArg.Item2;
      // The node status only affects the result when the approval is neither approved nor
      // rejected; see toPersonApproverStatus.
      WorkflowNodeStatus nodeStatus = state.workflowState.GetNodeStatus(node.id);
      UserId userId = approval.UserId;
      NodeId nodeId = node.id;
      return new LeaveRequestApprover(0, userId, nodeId, 0, null, toPersonApproverStatus(approval.Result, nodeStatus));
    }
  }

  [Serializable]
  internal sealed class PairNodeWithApprovalFunction : FSharpFunc<Approval, Tuple<AbsentApprovalNode, Approval>>
  {
    public AbsentApprovalNode node;

    [DebuggerNonUserCode]
    internal PairNodeWithApprovalFunction(AbsentApprovalNode node)
    {
      this.node = node;
    }

    public override Tuple<AbsentApprovalNode, Approval> Invoke(Approval x)
    {
      return new Tuple<AbsentApprovalNode, Approval>(node, x);
    }
  }

  /// <summary>
  /// Turns one approval step into one pair per approval it holds. A step with no approvals yields
  /// an empty list, so Collect contributes nothing for that node.
  /// </summary>
  [Serializable]
  internal sealed class ExpandStepApprovalsFunction : FSharpFunc<Tuple<AbsentApprovalNode, ApprovalStep>, FSharpList<Tuple<AbsentApprovalNode, Approval>>>
  {
    internal static readonly ExpandStepApprovalsFunction ExpandStepInstance = new ExpandStepApprovalsFunction();

    [DebuggerNonUserCode]
    internal ExpandStepApprovalsFunction()
    {
    }

    public override FSharpList<Tuple<AbsentApprovalNode, Approval>> Invoke(Tuple<AbsentApprovalNode, ApprovalStep> tupledArg)
    {
      AbsentApprovalNode node = tupledArg.Item1;
      ApprovalStep step = tupledArg.Item2;
      return ListModule.Map(new PairNodeWithApprovalFunction(node), step.approvals);
    }
  }

  /// <summary>
  /// Keeps only nodes whose details are the Approval case, returning None for every other kind so
  /// that Choose drops them.
  /// </summary>
  [Serializable]
  internal sealed class SelectApprovalStepFunction : FSharpFunc<AbsentApprovalNode, FSharpOption<Tuple<AbsentApprovalNode, ApprovalStep>>>
  {
    internal static readonly SelectApprovalStepFunction SelectStepInstance = new SelectApprovalStepFunction();

    [DebuggerNonUserCode]
    internal SelectApprovalStepFunction()
    {
    }

    public override FSharpOption<Tuple<AbsentApprovalNode, ApprovalStep>> Invoke(AbsentApprovalNode x)
    {
      AbsentApprovalNodeDetails details = x.details;
      if (!(details is AbsentApprovalNodeDetails.Approval))
      {
        return FSharpOption<Tuple<AbsentApprovalNode, ApprovalStep>>.None;
      }

      ApprovalStep step = ((AbsentApprovalNodeDetails.Approval)details).item;
      return FSharpOption<Tuple<AbsentApprovalNode, ApprovalStep>>.Some(new Tuple<AbsentApprovalNode, ApprovalStep>(x, step));
    }
  }

  [Serializable]
  internal sealed class ApproverForNodeFunction : FSharpFunc<Approval, LeaveRequestApprover>
  {
    public AbsenceRequestApproval state;

    public AbsentApprovalNode x;

    [DebuggerNonUserCode]
    internal ApproverForNodeFunction(AbsenceRequestApproval state, AbsentApprovalNode x)
    {
      this.state = state;
      this.x = x;
    }

    public override LeaveRequestApprover Invoke(Approval approval)
    {
      WorkflowNodeStatus nodeStatus = state.workflowState.GetNodeStatus(x.id);
      UserId userId = approval.UserId;
      NodeId nodeId = x.id;
      return new LeaveRequestApprover(0, userId, nodeId, 0, null, toPersonApproverStatus(approval.Result, nodeStatus));
    }
  }

  [Serializable]
  internal sealed class NotifiedUserApproverFunction : FSharpFunc<UserId, LeaveRequestApprover>
  {
    public AbsentApprovalNode x;

    [DebuggerNonUserCode]
    internal NotifiedUserApproverFunction(AbsentApprovalNode x)
    {
      this.x = x;
    }

    public override LeaveRequestApprover Invoke(UserId userId)
    {
      NodeId nodeId = x.id;
      return new LeaveRequestApprover(0, userId, nodeId, 0, null, PersonApproverStatus.Notified);
    }
  }

  /// <summary>
  /// Unlike the initializeApprovers chain, this also emits rows for NotifyUsers nodes, one per user
  /// id with Notified status. Any other node kind yields an empty list.
  /// </summary>
  [Serializable]
  internal sealed class DeriveNodeApproversFunction : FSharpFunc<AbsentApprovalNode, FSharpList<LeaveRequestApprover>>
  {
    public AbsenceRequestApproval state;

    [DebuggerNonUserCode]
    internal DeriveNodeApproversFunction(AbsenceRequestApproval state)
    {
      this.state = state;
    }

    public override FSharpList<LeaveRequestApprover> Invoke(AbsentApprovalNode x)
    {
      AbsentApprovalNodeDetails details = x.details;
      if (details is AbsentApprovalNodeDetails.Approval)
      {
        ApprovalStep step = ((AbsentApprovalNodeDetails.Approval)details).item;
        return ListModule.Map(new ApproverForNodeFunction(state, x), step.approvals);
      }

      if (details is AbsentApprovalNodeDetails.NotifyUsers)
      {
        NotifyUsers notifyUsers = ((AbsentApprovalNodeDetails.NotifyUsers)details).item;
        return ListModule.Map(new NotifiedUserApproverFunction(x), notifyUsers.userIds);
      }

      return FSharpList<LeaveRequestApprover>.Empty;
    }
  }

  /// <summary>
  /// Two approver rows match only when both UserId and StageNodeId are equal, so the same user on
  /// two different nodes counts as two separate approvers.
  /// </summary>
  [Serializable]
  internal sealed class SameApproverPredicate : FSharpFunc<LeaveRequestApprover, bool>
  {
    public LeaveRequestApprover existingApprover;

    [DebuggerNonUserCode]
    internal SameApproverPredicate(LeaveRequestApprover existingApprover)
    {
      this.existingApprover = existingApprover;
    }

    public override bool Invoke(LeaveRequestApprover x)
    {
      UserId userId = x.UserId;
      UserId existingUserId = existingApprover.UserId;
      if (userId.Equals(existingUserId, LanguagePrimitives.GenericEqualityComparer))
      {
        NodeId nodeId = x.StageNodeId;
        NodeId existingNodeId = existingApprover.StageNodeId;
        return nodeId.Equals(existingNodeId, LanguagePrimitives.GenericEqualityComparer);
      }

      return false;
    }
  }

  /// <summary>
  /// Left fold from Projections.DefaultApproval, so events are applied in list order and an empty
  /// list returns the default unchanged.
  /// </summary>
  public static AbsenceRequestApproval evolve(FSharpList<EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>> events)
  {
    FSharpFunc<AbsenceRequestApproval, FSharpFunc<EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, AbsenceRequestApproval>> folder = ApplyEventFunction.ApplyInstance;
    AbsenceRequestApproval zero = Projections.DefaultApproval;
    return ListModule.Fold(folder, zero, events);
  }

  /// <summary>
  /// Any result that is neither approved nor rejected maps to Pending.
  /// </summary>
  public static WorkflowResult toWorkflowResult(ApprovalResult approval)
  {
    if (approval.IsApproved)
    {
      return WorkflowResult.Approved;
    }

    if (approval.IsRejected)
    {
      return WorkflowResult.Rejected;
    }

    return WorkflowResult.Pending;
  }

  /// <summary>
  /// Pending, and anything not approved, rejected or canceled, becomes request.
  /// </summary>
  public static eStatusStatus toPersonStatusApprovalStatus(WorkflowResult approval)
  {
    if (approval.IsApproved)
    {
      return eStatusStatus.approved;
    }

    if (approval.IsRejected)
    {
      return eStatusStatus.rejected;
    }

    if (approval.IsCanceled)
    {
      return eStatusStatus.canceled;
    }

    return eStatusStatus.request;
  }

  /// <summary>
  /// Both inquiry and request map to Pending, so the conversion is lossy. For example, inquiry
  /// gives Some Pending, and toPersonStatusApprovalStatus turns that back into request. An unlisted
  /// enum value returns null, which is F# None.
  /// </summary>
  public static FSharpOption<WorkflowResult> toWorkflowApprovalStatus(eStatusStatus approval)
  {
    return approval switch
    {
      eStatusStatus.inquiry => FSharpOption<WorkflowResult>.Some(WorkflowResult.Pending),
      eStatusStatus.request => FSharpOption<WorkflowResult>.Some(WorkflowResult.Pending),
      eStatusStatus.approved => FSharpOption<WorkflowResult>.Some(WorkflowResult.Approved),
      eStatusStatus.rejected => FSharpOption<WorkflowResult>.Some(WorkflowResult.Rejected),
      eStatusStatus.canceled => FSharpOption<WorkflowResult>.Some(WorkflowResult.Canceled),
      _ => null,
    };
  }

  /// <summary>
  /// Picks the context operation for a tag by reference comparison against the three known cases.
  /// The returned function captures db, and nothing is saved until the caller saves the context.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static FSharpFunc<T, Unit> mapToDbOperation<T>(DbContext db, EfUtils.DbSideEffect sideEffect)
  {
    if (sideEffect == EfUtils.DbSideEffect.Create)
    {
      return new AddEntityFunction<T>(db);
    }

    if (sideEffect == EfUtils.DbSideEffect.Update)
    {
      return new UpdateEntityFunction<T>(db);
    }

    if (sideEffect == EfUtils.DbSideEffect.Delete)
    {
      return new RemoveEntityFunction<T>(db);
    }

    return NoOpFunction<T>.NoOpInstance;
  }

  /// <summary>
  /// Approved and rejected results win regardless of node state. Otherwise the node decides: a
  /// pending approval on an active node gives ActivePending, and on any other node it gives
  /// Pending.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static PersonApproverStatus toPersonApproverStatus(ApprovalResult approval, WorkflowNodeStatus nodeStatus)
  {
    if (approval.IsApproved)
    {
      return PersonApproverStatus.Approved;
    }

    if (approval.IsRejected)
    {
      return PersonApproverStatus.Rejected;
    }

    return nodeStatus.IsActive ? PersonApproverStatus.ActivePending : PersonApproverStatus.Pending;
  }

  /// <summary>
  /// The event is checked only for its case and is not otherwise read; the rows come entirely from
  /// state. Example: nodes holding an approval step with two approvals, an approval step with one
  /// approval and a notify node yield three tuples, each tagged Create, and the notify node yields
  /// none.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static FSharpList<Tuple<LeaveRequestApprover, EfUtils.DbSideEffect>> initializeApprovers(AbsenceRequestApproval state, EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader> e)
  {
    AbsenceRequestEvent payload = e.Payload;
    if (!payload.IsApprovalWorkflowCreated)
    {
      // Any payload other than ApprovalWorkflowCreated aborts with an exception instead of
      // returning an empty list.
      throw new Exception("Invalid event type");
    }

    // Reading inside out: Choose keeps approval steps, Collect flattens them into node/approval
    // pairs, the inner Map builds rows and the outer Map adds the Create tag.
    return ListModule.Map(CreateApproverFunction.CreateApproverInstance, ListModule.Map(new ApproverFromApprovalFunction(state), ListModule.Collect(ExpandStepApprovalsFunction.ExpandStepInstance,
      ListModule.Choose(SelectApprovalStepFunction.SelectStepInstance, state.nodes))));
  }

  /// <summary>
  /// Covers every node kind through DeriveNodeApproversFunction and returns plain rows with no
  /// side-effect tags, in node order.
  /// </summary>
  public static FSharpList<LeaveRequestApprover> deriveApprovers(AbsenceRequestApproval state)
  {
    return ListModule.Collect(new DeriveNodeApproversFunction(state), state.nodes);
  }
}
