/*
 * Names the three things that can happen to a node in a run, each as one shared instance of a
 * private subclass. Equality, hashing and ordering all rest on the case's Tag number alone, so
 * Activated sorts before Exited, which sorts before ForceStopped.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>What happened to a node: it became active, it was left (completed), or it was stopped unfinished.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class NodeEventKind : IEquatable<NodeEventKind>, IStructuralEquatable, IComparable<NodeEventKind>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These numbers are what Tag returns and what CompareTo orders by; changing them reorders
        /// sorted events and changes hash codes.
        /// </summary>
        public static class Tags
        {
            public const int Activated = 0;
            public const int Exited = 1;
            public const int ForceStopped = 2;
        }

        internal NodeEventKind()
        {
        }

        public abstract int Tag { get; }

        /// <summary>
        /// Each case is a single instance created once and handed out on every read.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)] public static NodeEventKind Activated { get; } = new _Activated();
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)] public static NodeEventKind Exited { get; } = new _Exited();
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)] public static NodeEventKind ForceStopped { get; } = new _ForceStopped();

        public bool IsActivated => Tag == Tags.Activated;
        public bool IsExited => Tag == Tags.Exited;
        public bool IsForceStopped => Tag == Tags.ForceStopped;

        [Serializable] internal sealed class _Activated : NodeEventKind { public override int Tag => Tags.Activated; }
        [Serializable] internal sealed class _Exited : NodeEventKind { public override int Tag => Tags.Exited; }
        [Serializable] internal sealed class _ForceStopped : NodeEventKind { public override int Tag => Tags.ForceStopped; }

        /// <summary>
        /// The subclass names carry a leading underscore, which is trimmed, so Exited prints as
        /// Exited rather than _Exited.
        /// </summary>
        public override string ToString() => GetType().Name.TrimStart('_');
        public int CompareTo(NodeEventKind obj) => obj == null ? 1 : Tag.CompareTo(obj.Tag);
        /// <summary>
        /// A null argument returns 1; an object of another type throws at the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((NodeEventKind)obj);
        public int CompareTo(object obj, IComparer comp) => CompareTo((NodeEventKind)obj);
        public int GetHashCode(IEqualityComparer comp) => Tag;
        public override int GetHashCode() => Tag;
        public bool Equals(NodeEventKind obj) => obj != null && Tag == obj.Tag;
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as NodeEventKind);
        public override bool Equals(object obj) => Equals(obj as NodeEventKind);
    }
}
