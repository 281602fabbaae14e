/*
 * Describes a change to the workflow graph: Created carries the whole new Graph, and NodeAdded
 * carries one Node together with the edges added along with it. As in WorkflowEngineEvent, each
 * case lists its payload in Fields, and the base type derives hashing and equality from Tag plus
 * those fields; no ordering is defined.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>What happened to the graph: it was created, or a node was added to it with its edges.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class WorkflowEvent : IEquatable<WorkflowEvent>, IStructuralEquatable
    {
        public static class Tags
        {
            public const int Created = 0;
            public const int NodeAdded = 1;
        }

        internal WorkflowEvent()
        {
        }

        public abstract int Tag { get; }
        public bool IsCreated => Tag == Tags.Created;
        public bool IsNodeAdded => Tag == Tags.NodeAdded;

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static WorkflowEvent NewCreated(Graph item) => new Created(item);

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static WorkflowEvent NewNodeAdded(Node item1, FSharpList<Edge> item2) => new NodeAdded(item1, item2);

        [Serializable]
        public sealed class Created : WorkflowEvent
        {
            internal Created(Graph item) => Item = item;
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)] public Graph Item { get; }
            public override int Tag => Tags.Created;
            internal override object[] Fields => new object[] { Item };
        }

        [Serializable]
        public sealed class NodeAdded : WorkflowEvent
        {
            internal NodeAdded(Node item1, FSharpList<Edge> item2)
            {
                Item1 = item1;
                Item2 = item2;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)] public Node Item1 { get; }
            [CompilationMapping(SourceConstructFlags.Field, 1, 1)] public FSharpList<Edge> Item2 { get; }
            public override int Tag => Tags.NodeAdded;
            /// <summary>
            /// The edge list is compared as an F# list, element by element in order, so the same
            /// edges in another order make a different event.
            /// </summary>
            internal override object[] Fields => new object[] { Item1, Item2 };
        }

        internal abstract object[] Fields { get; }
        /// <summary>
        /// Prints only the case name, Created or NodeAdded, with none of the payload.
        /// </summary>
        public override string ToString() => GetType().Name;
        public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp) + Tag;
        public override int GetHashCode() => Structural.Hash(Fields) + Tag;
        /// <summary>
        /// Events of different cases are never equal, whatever their fields; the Tag test also
        /// keeps Structural.Equal from indexing past a shorter array.
        /// </summary>
        public bool Equals(WorkflowEvent obj) => obj != null && Tag == obj.Tag && Structural.Equal(Fields, obj.Fields);
        public bool Equals(object obj, IEqualityComparer comp) => obj is WorkflowEvent e && Tag == e.Tag && Structural.Equal(Fields, e.Fields, comp);
        public override bool Equals(object obj) => Equals(obj as WorkflowEvent);
    }
}
