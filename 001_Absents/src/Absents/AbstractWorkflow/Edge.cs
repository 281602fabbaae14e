/*
 * Describes a directed workflow edge as an immutable record of id, source and target, with
 * equality, hashing and ordering over all three values.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>A directed edge: the node at edgeTo follows the node at edgeFrom.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Edge : IEquatable<Edge>, IStructuralEquatable, IComparable<Edge>, IComparable, IStructuralComparable
    {
        internal readonly EdgeId edgeId;
        internal readonly NodeId edgeFrom;
        internal readonly NodeId edgeTo;

        /// <summary>
        /// Stores the ids without checks; graph validation decides whether both ends exist.
        /// </summary>
        public Edge(EdgeId id, NodeId from, NodeId to)
        {
            edgeId = id;
            edgeFrom = from;
            edgeTo = to;
        }

        /// <summary>A new edge from one node to another, with a new id.</summary>
        public static Edge New(NodeId from, NodeId to) => new(EdgeId.NewEdgeId(Guid.NewGuid().ToString()), from, to);

        [CompilationMapping(SourceConstructFlags.Field, 0)] public EdgeId Id => edgeId;
        [CompilationMapping(SourceConstructFlags.Field, 1)] public NodeId From => edgeFrom;
        [CompilationMapping(SourceConstructFlags.Field, 2)] public NodeId To => edgeTo;

        // The approval graph building names the two ends source and target.
        internal NodeId sourceNodeId => edgeFrom;
        internal NodeId targetNodeId => edgeTo;
        internal NodeId SourceNodeId => edgeFrom;
        internal NodeId DestNodeId => edgeTo;

        /// <summary>
        /// Shows only the two ends, so edges that differ only by id print the same.
        /// </summary>
        public override string ToString() => $"{edgeFrom} -> {edgeTo}";

        /// <summary>
        /// Orders by id first, then by source, then by target; a null argument sorts before any
        /// edge.
        /// </summary>
        public int CompareTo(Edge obj)
        {
            if (obj == null) return 1;
            var c = Comparer.Default.Compare(edgeId, obj.edgeId);
            if (c != 0) return c;
            c = Comparer.Default.Compare(edgeFrom, obj.edgeFrom);
            return c != 0 ? c : Comparer.Default.Compare(edgeTo, obj.edgeTo);
        }

        public int CompareTo(object obj) => CompareTo((Edge)obj);
        /// <summary>
        /// comp is not used, so the ordering is always the default one above.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => CompareTo((Edge)obj);
        public int GetHashCode(IEqualityComparer comp) => HashCode.Combine(edgeId, edgeFrom, edgeTo);
        public override int GetHashCode() => HashCode.Combine(edgeId, edgeFrom, edgeTo);
        /// <summary>
        /// Static object.Equals defers to EdgeId and NodeId equality and treats two null ids as
        /// equal.
        /// </summary>
        public bool Equals(Edge obj) => obj != null && Equals(edgeId, obj.edgeId) && Equals(edgeFrom, obj.edgeFrom) && Equals(edgeTo, obj.edgeTo);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as Edge);
        public override bool Equals(object obj) => Equals(obj as Edge);
    }
}
