/*
 * Records each step of a run as one of two cases: a graph change carrying a WorkflowEvent, or a
 * node event pairing a NodeEventKind with the node's id. Each case exposes its payload as a Fields
 * array, and the base type builds hashing and equality on those arrays through Structural,
 * checking the case Tag first.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>One recorded step of a workflow run: a change of the graph, or a node activated, left or stopped.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class WorkflowEngineEvent : IEquatable<WorkflowEngineEvent>, IStructuralEquatable
    {
        public static class Tags
        {
            public const int WorkflowEvent = 0;
            public const int NodeEvent = 1;
        }

        internal WorkflowEngineEvent()
        {
        }

        public abstract int Tag { get; }
        public bool IsWorkflowEvent => Tag == Tags.WorkflowEvent;
        public bool IsNodeEvent => Tag == Tags.NodeEvent;

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static WorkflowEngineEvent NewWorkflowEvent(AbstractWorkflow.WorkflowEvent item) => new WorkflowEvent(item);

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static WorkflowEngineEvent NewNodeEvent(NodeEventKind item1, NodeId item2) => new NodeEvent(item1, item2);

        [Serializable]
        public sealed class WorkflowEvent : WorkflowEngineEvent
        {
            internal WorkflowEvent(AbstractWorkflow.WorkflowEvent item) => Item = item;
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)] public AbstractWorkflow.WorkflowEvent Item { get; }
            public override int Tag => Tags.WorkflowEvent;
            internal override object[] Fields => new object[] { Item };
        }

        [Serializable]
        public sealed class NodeEvent : WorkflowEngineEvent
        {
            internal NodeEvent(NodeEventKind item1, NodeId item2)
            {
                Item1 = item1;
                Item2 = item2;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)] public NodeEventKind Item1 { get; }
            [CompilationMapping(SourceConstructFlags.Field, 1, 1)] public NodeId Item2 { get; }
            public override int Tag => Tags.NodeEvent;
            internal override object[] Fields => new object[] { Item1, Item2 };
        }

        internal abstract object[] Fields { get; }
        /// <summary>
        /// A node event prints as kind then id, for example Exited NodeId followed by the Guid; a
        /// workflow event prints as the WorkflowEvent's own text.
        /// </summary>
        public override string ToString() => this is NodeEvent n ? $"{n.Item1} {n.Item2}" : ((WorkflowEvent)this).Item.ToString();
        /// <summary>
        /// The Tag is added to the field hash, so an event's hash depends on its case as well as
        /// its fields.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp) + Tag;
        public override int GetHashCode() => Structural.Hash(Fields) + Tag;
        /// <summary>
        /// Checking Tag first means Structural.Equal only sees two arrays of the same length: one
        /// field for a workflow event, two for a node event.
        /// </summary>
        public bool Equals(WorkflowEngineEvent obj) => obj != null && Tag == obj.Tag && Structural.Equal(Fields, obj.Fields);
        public bool Equals(object obj, IEqualityComparer comp) => obj is WorkflowEngineEvent e && Tag == e.Tag && Structural.Equal(Fields, e.Fields, comp);
        public override bool Equals(object obj) => Equals(obj as WorkflowEngineEvent);
    }
}
