/*
 * Defines the events of a leave request as a closed union: an abstract base with one sealed
 * subclass per case, each returning a fixed integer tag. Outside this assembly cases can only be
 * made through the New factory methods, because the base and case constructors are internal. Each
 * case exposes its payload as Item or Item1 and Item2 and repeats it in Fields, which the base
 * uses with Tag for hashing and equality. The Tags values, the Is properties, the UnionCase
 * indices and the first number of each Field mapping must stay in step.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Text.Json.Serialization;
using static Absents.AbstractWorkflow;

namespace Absents;

/// <summary>What happened to a leave request; its stream in the event store holds these, in order.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class AbsenceRequestEvent : IEquatable<AbsenceRequestEvent>, IStructuralEquatable
{
    /// <summary>
    /// Case numbers 0 to 10, one per case; the same number is the case's UnionCase index and the
    /// first argument of its Field mappings, and it is added into the hash.
    /// </summary>
    public static class Tags
    {
        public const int ApprovalWorkflowCreated = 0;
        public const int WorkflowEvent = 1;
        public const int ApprovalNodeAdded = 2;
        public const int ApprovalStepReviewed = 3;
        public const int FinallyReviewed = 4;
        public const int WorkflowCanceled = 5;
        public const int ApprovalStepExecuted = 6;
        public const int FinalDecisionChanged = 7;
        public const int PersonUserResolved = 8;
        public const int ApprovalAdded = 9;
        public const int ApprovalRemoved = 10;
    }

    /// <summary>
    /// Without an accessible constructor other assemblies cannot derive new cases, so the
    /// subclasses below are the whole union.
    /// </summary>
    internal AbsenceRequestEvent() { }

    /// <summary>
    /// Each case returns its own constant from Tags; the Is properties and both Equals overloads
    /// decide on this value.
    /// </summary>
    public abstract int Tag { get; }
    /// <summary>
    /// The payload of a case in field order; in this type it is read only for hashing and equality.
    /// </summary>
    internal abstract object[] Fields { get; }
    /// <summary>
    /// Each Is property tests Tag rather than the runtime type, so it agrees with a type test only
    /// while every case returns its own constant.
    /// </summary>
    public bool IsApprovalWorkflowCreated => Tag == Tags.ApprovalWorkflowCreated;
    public bool IsWorkflowEvent => Tag == Tags.WorkflowEvent;
    public bool IsApprovalNodeAdded => Tag == Tags.ApprovalNodeAdded;
    public bool IsApprovalStepReviewed => Tag == Tags.ApprovalStepReviewed;
    public bool IsFinallyReviewed => Tag == Tags.FinallyReviewed;
    public bool IsWorkflowCanceled => Tag == Tags.WorkflowCanceled;
    public bool IsApprovalStepExecuted => Tag == Tags.ApprovalStepExecuted;
    public bool IsFinalDecisionChanged => Tag == Tags.FinalDecisionChanged;
    public bool IsPersonUserResolved => Tag == Tags.PersonUserResolved;
    public bool IsApprovalAdded => Tag == Tags.ApprovalAdded;
    public bool IsApprovalRemoved => Tag == Tags.ApprovalRemoved;

    /// <summary>
    /// The factories return the base type; to read a payload, match on the case class, e.g. e is
    /// ApprovalStepReviewed r gives the node in r.Item1 and the review in r.Item2.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AbsenceRequestEvent NewApprovalWorkflowCreated(AbsentApprovalWorkflowCreated item) => new ApprovalWorkflowCreated(item);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AbsenceRequestEvent NewWorkflowEvent(WorkflowEngineEvent item) => new WorkflowEvent(item);
    /// <summary>
    /// The edges are Skippable, the same type the request's edges field holds.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static AbsenceRequestEvent NewApprovalNodeAdded(AbsentApprovalNode item1, Skippable<FSharpList<Edge>> item2) => new ApprovalNodeAdded(item1, item2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static AbsenceRequestEvent NewApprovalStepReviewed(NodeId item1, Reviewed item2) => new ApprovalStepReviewed(item1, item2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static AbsenceRequestEvent NewFinallyReviewed(Reviewed item) => new FinallyReviewed(item);
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static AbsenceRequestEvent NewWorkflowCanceled(FSharpOption<string> item) => new WorkflowCanceled(item);
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static AbsenceRequestEvent NewApprovalStepExecuted(NodeId item) => new ApprovalStepExecuted(item);
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static AbsenceRequestEvent NewFinalDecisionChanged(Reviewed item) => new FinalDecisionChanged(item);
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static AbsenceRequestEvent NewPersonUserResolved(PersonId item1, UserId item2) => new PersonUserResolved(item1, item2);
    /// <summary>
    /// Adding carries the whole Approval, while removal below names the approver only by UserId;
    /// both pair it with the node id.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static AbsenceRequestEvent NewApprovalAdded(Approval item1, NodeId item2) => new ApprovalAdded(item1, item2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static AbsenceRequestEvent NewApprovalRemoved(UserId item1, NodeId item2) => new ApprovalRemoved(item1, item2);

    [Serializable]
    public sealed class ApprovalWorkflowCreated : AbsenceRequestEvent
    {
        internal ApprovalWorkflowCreated(AbsentApprovalWorkflowCreated item) => Item = item;
        /// <summary>
        /// Field(0, 0) reads as case 0, field 0; the first number always equals the Tag of the
        /// enclosing case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)] public AbsentApprovalWorkflowCreated Item { get; }
        public override int Tag => Tags.ApprovalWorkflowCreated;
        internal override object[] Fields => new object[] { Item };
    }

    [Serializable]
    public sealed class WorkflowEvent : AbsenceRequestEvent
    {
        internal WorkflowEvent(WorkflowEngineEvent item) => Item = item;
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)] public WorkflowEngineEvent Item { get; }
        public override int Tag => Tags.WorkflowEvent;
        internal override object[] Fields => new object[] { Item };
    }

    [Serializable]
    public sealed class ApprovalNodeAdded : AbsenceRequestEvent
    {
        /// <summary>
        /// Item1 is the added node and Item2 the edges it arrives with.
        /// </summary>
        internal ApprovalNodeAdded(AbsentApprovalNode item1, Skippable<FSharpList<Edge>> item2) { Item1 = item1; Item2 = item2; }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)] public AbsentApprovalNode Item1 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)] public Skippable<FSharpList<Edge>> Item2 { get; }
        public override int Tag => Tags.ApprovalNodeAdded;
        internal override object[] Fields => new object[] { Item1, Item2 };
    }

    [Serializable]
    public sealed class ApprovalStepReviewed : AbsenceRequestEvent
    {
        /// <summary>
        /// Unlike FinallyReviewed and FinalDecisionChanged, this review is tied to a node through
        /// Item1.
        /// </summary>
        internal ApprovalStepReviewed(NodeId item1, Reviewed item2) { Item1 = item1; Item2 = item2; }
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)] public NodeId Item1 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 3, 1)] public Reviewed Item2 { get; }
        public override int Tag => Tags.ApprovalStepReviewed;
        internal override object[] Fields => new object[] { Item1, Item2 };
    }

    [Serializable]
    public sealed class FinallyReviewed : AbsenceRequestEvent
    {
        /// <summary>
        /// Carries only a Reviewed value and no node id, so it is not tied to any single node.
        /// </summary>
        internal FinallyReviewed(Reviewed item) => Item = item;
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)] public Reviewed Item { get; }
        public override int Tag => Tags.FinallyReviewed;
        internal override object[] Fields => new object[] { Item };
    }

    /// <summary>The requester withdrew the request, with an optional note.</summary>
    [Serializable]
    public sealed class WorkflowCanceled : AbsenceRequestEvent
    {
        /// <summary>
        /// Item is null (F# None) when the cancel came without a note.
        /// </summary>
        internal WorkflowCanceled(FSharpOption<string> item) => Item = item;
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)] public FSharpOption<string> Item { get; }
        public override int Tag => Tags.WorkflowCanceled;
        internal override object[] Fields => new object[] { Item };
    }

    [Serializable]
    public sealed class ApprovalStepExecuted : AbsenceRequestEvent
    {
        /// <summary>
        /// Records only the node id; nothing else about the step is kept in this event.
        /// </summary>
        internal ApprovalStepExecuted(NodeId item) => Item = item;
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)] public NodeId Item { get; }
        public override int Tag => Tags.ApprovalStepExecuted;
        internal override object[] Fields => new object[] { Item };
    }

    [Serializable]
    public sealed class FinalDecisionChanged : AbsenceRequestEvent
    {
        /// <summary>
        /// Has the same payload type as FinallyReviewed, so the two cases differ only in Tag; equal
        /// reviews under the two cases still compare unequal because Equals checks Tag first.
        /// </summary>
        internal FinalDecisionChanged(Reviewed item) => Item = item;
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)] public Reviewed Item { get; }
        public override int Tag => Tags.FinalDecisionChanged;
        internal override object[] Fields => new object[] { Item };
    }

    [Serializable]
    public sealed class PersonUserResolved : AbsenceRequestEvent
    {
        /// <summary>
        /// Item1 is the person and Item2 the user found for it, the same pair the ResolvePersonUser
        /// command carries.
        /// </summary>
        internal PersonUserResolved(PersonId item1, UserId item2) { Item1 = item1; Item2 = item2; }
        [CompilationMapping(SourceConstructFlags.Field, 8, 0)] public PersonId Item1 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 8, 1)] public UserId Item2 { get; }
        public override int Tag => Tags.PersonUserResolved;
        internal override object[] Fields => new object[] { Item1, Item2 };
    }

    [Serializable]
    public sealed class ApprovalAdded : AbsenceRequestEvent
    {
        /// <summary>
        /// Item1 is the approval to add and Item2 the node that receives it.
        /// </summary>
        internal ApprovalAdded(Approval item1, NodeId item2) { Item1 = item1; Item2 = item2; }
        [CompilationMapping(SourceConstructFlags.Field, 9, 0)] public Approval Item1 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 9, 1)] public NodeId Item2 { get; }
        public override int Tag => Tags.ApprovalAdded;
        internal override object[] Fields => new object[] { Item1, Item2 };
    }

    [Serializable]
    public sealed class ApprovalRemoved : AbsenceRequestEvent
    {
        /// <summary>
        /// Item1 is the approver to take off and Item2 the node to take them from.
        /// </summary>
        internal ApprovalRemoved(UserId item1, NodeId item2) { Item1 = item1; Item2 = item2; }
        [CompilationMapping(SourceConstructFlags.Field, 10, 0)] public UserId Item1 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 10, 1)] public NodeId Item2 { get; }
        public override int Tag => Tags.ApprovalRemoved;
        internal override object[] Fields => new object[] { Item1, Item2 };
    }

    /// <summary>
    /// Gives the case class name only, e.g. "ApprovalAdded"; the payload is not shown.
    /// </summary>
    public override string ToString() => GetType().Name;
    /// <summary>
    /// Tag is added to the field hash so that cases with equal payloads, such as FinallyReviewed
    /// and FinalDecisionChanged with the same review, usually hash apart.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp) + Tag;
    public override int GetHashCode() => Structural.Hash(Fields) + Tag;
    /// <summary>
    /// Tag is compared before the fields, so the payload arrays of two different cases are never
    /// compared.
    /// </summary>
    public bool Equals(AbsenceRequestEvent obj) => obj != null && Tag == obj.Tag && Structural.Equal(Fields, obj.Fields);
    public bool Equals(object obj, IEqualityComparer comp) => obj is AbsenceRequestEvent e && Tag == e.Tag && Structural.Equal(Fields, e.Fields, comp);
    public override bool Equals(object obj) => Equals(obj as AbsenceRequestEvent);
}
