/*
 * Wraps a Guid as the identity of a graph node, and every comparison, hash and equality test goes
 * through that Guid alone.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>A node of a workflow graph, by its Guid. Compares, hashes and prints as the Guid.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class NodeId : IEquatable<NodeId>, IStructuralEquatable, IComparable<NodeId>, IComparable, IStructuralComparable
    {
        internal readonly Guid item;

        internal NodeId(Guid item) => this.item = item;

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static NodeId NewNodeId(Guid item) => new(item);

        /// <summary>
        /// Does the same as NewNodeId; ToRawValue gives the Guid back.
        /// </summary>
        public static NodeId FromRawValue(Guid rawValue) => new(rawValue);

        public Guid ToRawValue() => item;

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Guid Item => item;

        public int Tag => 0;

        /// <summary>
        /// Prints the word NodeId, a space, and the Guid in its default hyphenated form.
        /// </summary>
        public override string ToString() => "NodeId " + item;

        /// <summary>
        /// A null other id returns 1, so null sorts before every id; otherwise ids order as their
        /// Guids do.
        /// </summary>
        public int CompareTo(NodeId obj) => obj == null ? 1 : item.CompareTo(obj.item);
        public int CompareTo(object obj) => CompareTo((NodeId)obj);
        public int CompareTo(object obj, IComparer comp) => CompareTo((NodeId)obj);
        public int GetHashCode(IEqualityComparer comp) => item.GetHashCode();
        public override int GetHashCode() => item.GetHashCode();
        /// <summary>
        /// Two ids made from the same Guid are equal even when they are separate objects.
        /// </summary>
        public bool Equals(NodeId obj) => obj != null && obj.item == item;
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as NodeId);
        public override bool Equals(object obj) => Equals(obj as NodeId);
    }
}
