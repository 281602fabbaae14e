/*
 * A two-case union for a review's outcome. The private constructor allows only the Approved and
 * Rejected singletons, so reference equality and tag equality agree. Ordering, equality and
 * hashing use only Tag, so Approved (0) sorts before Rejected (1). Accepted and IsAccepted are
 * aliases of the approved case.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>The outcome of a review: approved or rejected.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class ReviewResult : IEquatable<ReviewResult>, IStructuralEquatable, IComparable<ReviewResult>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The array is indexed by Tag, so its order must match the Tags constants.
    /// </summary>
    private static readonly string[] names = { "Approved", "Rejected" };

    private ReviewResult(int tag) => Tag = tag;

    public int Tag { get; }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)] public static ReviewResult Approved { get; } = new(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)] public static ReviewResult Rejected { get; } = new(1);

    public bool IsApproved => Tag == Tags.Approved;
    public bool IsRejected => Tag == Tags.Rejected;

    // Older callers name the approved case Accepted.
    public static ReviewResult Accepted => Approved;
    public bool IsAccepted => IsApproved;

    public static class Tags
    {
        public const int Approved = 0;
        public const int Rejected = 1;
    }

    /// <summary>
    /// For example, Rejected has Tag 1, which selects "Rejected" from names.
    /// </summary>
    public override string ToString() => names[Tag];
    /// <summary>
    /// A null argument sorts first, because it returns 1.
    /// </summary>
    public int CompareTo(ReviewResult obj) => obj == null ? 1 : Tag.CompareTo(obj.Tag);
    public int CompareTo(object obj) => CompareTo((ReviewResult)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((ReviewResult)obj);
    public bool Equals(ReviewResult obj) => obj != null && Tag == obj.Tag;
    public override bool Equals(object obj) => Equals(obj as ReviewResult);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ReviewResult);
    public override int GetHashCode() => Tag;
    public int GetHashCode(IEqualityComparer comp) => Tag;
}
