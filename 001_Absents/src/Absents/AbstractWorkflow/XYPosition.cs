/*
 * Holds a node's drawing point as two doubles and compares, hashes and tests equality on them
 * directly, x before y, with a shared origin kept in XYPositionModule.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>Where a node is drawn in the graph editor.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class XYPosition : IEquatable<XYPosition>, IStructuralEquatable, IComparable<XYPosition>, IComparable, IStructuralComparable
    {
        internal readonly double _x;
        internal readonly double _y;

        public XYPosition(double x, double y)
        {
            _x = x;
            _y = y;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)] public double x => _x;
        [CompilationMapping(SourceConstructFlags.Field, 1)] public double y => _y;

        public override string ToString() => $"({_x}, {_y})";

        /// <summary>
        /// Orders by x, and by y only when the x values are the same, so (1, 9) sorts before (2,
        /// 0).
        /// </summary>
        public int CompareTo(XYPosition obj) => obj == null ? 1 : _x != obj._x ? _x.CompareTo(obj._x) : _y.CompareTo(obj._y);
        public int CompareTo(object obj) => CompareTo((XYPosition)obj);
        public int CompareTo(object obj, IComparer comp) => CompareTo((XYPosition)obj);
        /// <summary>
        /// Ignores the passed comparer and hashes the two coordinates just as GetHashCode does.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => HashCode.Combine(_x, _y);
        public override int GetHashCode() => HashCode.Combine(_x, _y);
        public bool Equals(XYPosition obj) => obj != null && _x == obj._x && _y == obj._y;
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as XYPosition);
        public override bool Equals(object obj) => Equals(obj as XYPosition);
    }

    public static class XYPositionModule
    {
        /// <summary>
        /// One instance at (0, 0), shared by every caller.
        /// </summary>
        public static XYPosition zero { get; } = new(0, 0);
    }
}
