/*
 * Wraps an edge's text id in a single-case type that can be compared, hashed and ordered.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>An edge of a workflow graph, by its text id (the editor's edge id).</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class EdgeId : IEquatable<EdgeId>, IStructuralEquatable, IComparable<EdgeId>, IComparable, IStructuralComparable
    {
        internal readonly string item;

        /// <summary>
        /// Internal, so code outside the assembly creates ids through NewEdgeId.
        /// </summary>
        internal EdgeId(string item) => this.item = item;

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static EdgeId NewEdgeId(string item) => new(item);

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public string Item => item;

        public int Tag => 0;

        public override string ToString() => "EdgeId " + item;

        /// <summary>
        /// Ordinal comparison sorts ids by character code, case-sensitively and independent of
        /// culture; a null id sorts first.
        /// </summary>
        public int CompareTo(EdgeId obj) => obj == null ? 1 : string.CompareOrdinal(item, obj.item);
        public int CompareTo(object obj) => CompareTo((EdgeId)obj);
        public int CompareTo(object obj, IComparer comp) => CompareTo((EdgeId)obj);
        /// <summary>
        /// A null id hashes to 0, which matches Equals treating two null ids as equal.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => item?.GetHashCode() ?? 0;
        public override int GetHashCode() => item?.GetHashCode() ?? 0;
        /// <summary>
        /// String == compares text ordinally, which agrees with CompareTo returning 0.
        /// </summary>
        public bool Equals(EdgeId obj) => obj != null && obj.item == item;
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as EdgeId);
        public override bool Equals(object obj) => Equals(obj as EdgeId);
    }
}
