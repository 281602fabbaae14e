/*
 * Gives four fixed case values with tags 0 to 3. Callers compare them with the Is properties or
 * the Tags constants. Equality, hashing and ordering all go by Tag, so any two values with the
 * same tag count as the same case. Ordering follows tag number: Pending, Approved, Rejected,
 * Canceled. ToString picks the name at the tag's index, so the names array has to stay aligned
 * with Tags.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>Where a whole leave request stands: pending, approved, rejected or canceled.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class WorkflowResult : IEquatable<WorkflowResult>, IStructuralEquatable, IComparable<WorkflowResult>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Indexed by Tag: entry 0 must be Pending, 1 Approved, 2 Rejected, 3 Canceled.
    /// </summary>
    private static readonly string[] names = { "Pending", "Approved", "Rejected", "Canceled" };

    /// <summary>
    /// Private, so callers get values only from the four static properties.
    /// </summary>
    private WorkflowResult(int tag) => Tag = tag;

    public int Tag { get; }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)] public static WorkflowResult Pending { get; } = new(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)] public static WorkflowResult Approved { get; } = new(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)] public static WorkflowResult Rejected { get; } = new(2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)] public static WorkflowResult Canceled { get; } = new(3);

    public bool IsPending => Tag == Tags.Pending;
    public bool IsApproved => Tag == Tags.Approved;
    public bool IsRejected => Tag == Tags.Rejected;
    public bool IsCanceled => Tag == Tags.Canceled;

    // Older callers name the approved case Accepted.
    public bool IsAccepted => IsApproved;

    /// <summary>
    /// Maps an approval outcome: approved gives Approved, rejected gives Rejected, anything else
    /// gives Pending. This mapping never yields Canceled.
    /// </summary>
    public static WorkflowResult FromApprovalResult(ApprovalResult result) => result.IsApproved ? Approved : result.IsRejected ? Rejected : Pending;

    public static class Tags
    {
        public const int Pending = 0;
        public const int Approved = 1;
        public const int Rejected = 2;
        public const int Canceled = 3;
    }

    public override string ToString() => names[Tag];
    /// <summary>
    /// A null argument sorts first. Otherwise Pending (0) sorts before Canceled (3).
    /// </summary>
    public int CompareTo(WorkflowResult obj) => obj == null ? 1 : Tag.CompareTo(obj.Tag);
    public int CompareTo(object obj) => CompareTo((WorkflowResult)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((WorkflowResult)obj);
    public bool Equals(WorkflowResult obj) => obj != null && Tag == obj.Tag;
    public override bool Equals(object obj) => Equals(obj as WorkflowResult);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as WorkflowResult);
    public override int GetHashCode() => Tag;
    public int GetHashCode(IEqualityComparer comp) => Tag;
}
