using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>What makes a workflow graph unusable; see <see cref="validateIGraph{T}"/>.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class GraphValidationError : IEquatable<GraphValidationError>, IStructuralEquatable, IComparable<GraphValidationError>, IComparable, IStructuralComparable
    {
        public static class Tags
        {
            /// <summary>The graph has no node to start from.</summary>
            public const int NoTrigger = 0;
            /// <summary>Two nodes share one id.</summary>
            public const int DuplicateNodeId = 1;
            /// <summary>An edge starts or ends at a node that is not in the graph.</summary>
            public const int EdgeToUnknownNode = 2;
            /// <summary>Following the edges leads back to a node already passed.</summary>
            public const int Cycle = 3;
            /// <summary>A node cannot be reached from any trigger.</summary>
            public const int UnreachableNode = 4;
        }

        private static readonly string[] Names = { "NoTrigger", "DuplicateNodeId", "EdgeToUnknownNode", "Cycle", "UnreachableNode" };

        internal GraphValidationError(int tag, NodeId item)
        {
            Tag = tag;
            Item = item;
        }

        public int Tag { get; }

        /// <summary>The node the error is about; null for NoTrigger.</summary>
        public NodeId Item { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static GraphValidationError NoTrigger { get; } = new(Tags.NoTrigger, null);

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static GraphValidationError NewDuplicateNodeId(NodeId item) => new(Tags.DuplicateNodeId, item);

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static GraphValidationError NewEdgeToUnknownNode(NodeId item) => new(Tags.EdgeToUnknownNode, item);

        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static GraphValidationError NewCycle(NodeId item) => new(Tags.Cycle, item);

        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static GraphValidationError NewUnreachableNode(NodeId item) => new(Tags.UnreachableNode, item);

        /// <summary>The case's name, as shown to whoever edits the graph.</summary>
        public string CaseName() => Names[Tag];

        public override string ToString() => Item == null ? CaseName() : $"{CaseName()} {Item}";

        public int CompareTo(GraphValidationError obj) =>
            obj == null ? 1 : Tag != obj.Tag ? Tag.CompareTo(obj.Tag) : Comparer.Default.Compare(Item, obj.Item);
        public int CompareTo(object obj) => CompareTo((GraphValidationError)obj);
        public int CompareTo(object obj, IComparer comp) => CompareTo((GraphValidationError)obj);
        public int GetHashCode(IEqualityComparer comp) => HashCode.Combine(Tag, Item);
        public override int GetHashCode() => HashCode.Combine(Tag, Item);
        public bool Equals(GraphValidationError obj) => obj != null && Tag == obj.Tag && Equals(Item, obj.Item);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as GraphValidationError);
        public override bool Equals(object obj) => Equals(obj as GraphValidationError);
    }
}
