/*
 * Gives the four stages a node of a running workflow can be in, each as one shared instance, along
 * with the small interface through which the engine reads node ids and statuses. Statuses are
 * equal, hash and order by their Tag number only, so the order runs Pending, Active, Completed,
 * Cancelled.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>Where a node of a running workflow stands: not reached yet, waiting for completion, done, or stopped.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class WorkflowNodeStatus : IEquatable<WorkflowNodeStatus>, IStructuralEquatable, IComparable<WorkflowNodeStatus>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These numbers fix the sort order, which Node comparison falls back on when two nodes
        /// differ only in status; there Pending sorts before Active.
        /// </summary>
        public static class Tags
        {
            public const int Pending = 0;
            public const int Active = 1;
            public const int Completed = 2;
            public const int Cancelled = 3;
        }

        internal WorkflowNodeStatus()
        {
        }

        public abstract int Tag { get; }

        /// <summary>
        /// Each status is created once here and handed out on every read.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)] public static WorkflowNodeStatus Pending { get; } = new _Pending();
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)] public static WorkflowNodeStatus Active { get; } = new _Active();
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)] public static WorkflowNodeStatus Completed { get; } = new _Completed();
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)] public static WorkflowNodeStatus Cancelled { get; } = new _Cancelled();

        public bool IsPending => Tag == Tags.Pending;
        public bool IsActive => Tag == Tags.Active;
        public bool IsCompleted => Tag == Tags.Completed;
        public bool IsCancelled => Tag == Tags.Cancelled;

        [Serializable] internal sealed class _Pending : WorkflowNodeStatus { public override int Tag => Tags.Pending; }
        [Serializable] internal sealed class _Active : WorkflowNodeStatus { public override int Tag => Tags.Active; }
        [Serializable] internal sealed class _Completed : WorkflowNodeStatus { public override int Tag => Tags.Completed; }
        [Serializable] internal sealed class _Cancelled : WorkflowNodeStatus { public override int Tag => Tags.Cancelled; }

        /// <summary>
        /// Drops the leading underscore of the subclass name, so Active prints as Active.
        /// </summary>
        public override string ToString() => GetType().Name.TrimStart('_');
        public int CompareTo(WorkflowNodeStatus obj) => obj == null ? 1 : Tag.CompareTo(obj.Tag);
        public int CompareTo(object obj) => CompareTo((WorkflowNodeStatus)obj);
        /// <summary>
        /// The passed comparer is not used; order comes from Tag alone, and a value of another type
        /// throws at the cast.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => CompareTo((WorkflowNodeStatus)obj);
        public int GetHashCode(IEqualityComparer comp) => Tag;
        public override int GetHashCode() => Tag;
        public bool Equals(WorkflowNodeStatus obj) => obj != null && Tag == obj.Tag;
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as WorkflowNodeStatus);
        public override bool Equals(object obj) => Equals(obj as WorkflowNodeStatus);
    }

    /// <summary>A node of a running workflow, as far as the engine needs it.</summary>
    public interface IWorkflowNode
    {
        /// <summary>
        /// Node answers this with its own nodeId field, the same value it gives through INode.
        /// </summary>
        NodeId NodeId { get; }
        WorkflowNodeStatus Status { get; }
    }
}
