/*
 * Represents one approver's decision as one of three shared instances told apart by an integer
 * tag. Equality, ordering, hashing and the display name all read only that tag. The constructor is
 * private and the three instances are static, so any value obtained from these properties compares
 * equal to its case by reference as well as by tag.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>How one approver decided: still pending, approved or rejected.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class ApprovalResult : IEquatable<ApprovalResult>, IStructuralEquatable, IComparable<ApprovalResult>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Indexed by Tag in ToString, so the order must match the Tags constants: Approved has tag 1
    /// and prints "Approved".
    /// </summary>
    private static readonly string[] names = { "Pending", "Approved", "Rejected" };

    private ApprovalResult(int tag) => Tag = tag;

    public int Tag { get; }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)] public static ApprovalResult Pending { get; } = new(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)] public static ApprovalResult Approved { get; } = new(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)] public static ApprovalResult Rejected { get; } = new(2);

    public bool IsPending => Tag == Tags.Pending;
    public bool IsApproved => Tag == Tags.Approved;
    public bool IsRejected => Tag == Tags.Rejected;

    // Older callers name the approved case Accepted.
    public static ApprovalResult Accepted => Approved;
    public bool IsAccepted => IsApproved;

    public static class Tags
    {
        public const int Pending = 0;
        public const int Approved = 1;
        public const int Rejected = 2;
    }

    public override string ToString() => names[Tag];
    /// <summary>
    /// A null argument sorts before any case; otherwise the tag decides, giving the order Pending
    /// &lt; Approved &lt; Rejected.
    /// </summary>
    public int CompareTo(ApprovalResult obj) => obj == null ? 1 : Tag.CompareTo(obj.Tag);
    /// <summary>
    /// An argument of any other type makes the cast throw InvalidCastException; null goes through
    /// and yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((ApprovalResult)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((ApprovalResult)obj);
    public bool Equals(ApprovalResult obj) => obj != null && Tag == obj.Tag;
    public override bool Equals(object obj) => Equals(obj as ApprovalResult);
    /// <summary>
    /// The comparer is ignored, since the tag alone decides equality.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ApprovalResult);
    public override int GetHashCode() => Tag;
    public int GetHashCode(IEqualityComparer comp) => Tag;
}
