/*
 * Represents a two-valued decision, Approve or Reject, as an F# union with no payload. Each case
 * is a single shared instance told apart by an integer tag. Ordering, equality and hashing all
 * reduce to that tag, so Approve sorts before Reject and a null value sorts before both.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Absents;

[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
[RequireQualifiedAccess]
[Serializable]
public sealed class ApprovalDecision : IStructuralEquatable, IComparable<ApprovalDecision>, IEquatable<ApprovalDecision>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ApprovalDecision _unique_Approve = new ApprovalDecision(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ApprovalDecision _unique_Reject = new ApprovalDecision(1);
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ApprovalDecision))]
    [DebuggerNonUserCode]
    internal ApprovalDecision(int _tag) => this._tag = _tag;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ApprovalDecision Approve => _unique_Approve;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsApprove => this.Tag == 0;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ApprovalDecision Reject => _unique_Reject;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReject => this.Tag == 1;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => this._tag;
    // F# reflection (and so the JSON of the unions) reads the cases of a union from its Tags constants.
    public static class Tags
    {
        public const int Approve = 0;
        public const int Reject = 1;
    }
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ApprovalDecision, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ApprovalDecision, string>, Unit, string, string, ApprovalDecision>("%+A")).Invoke(this);
    public int CompareTo(ApprovalDecision obj)
    {
        // Orders by the difference of tags: Approve against Reject gives 0 - 1 = -1, and Reject
        // against Approve gives 1. A null argument counts as smallest, so a non-null instance
        // compared with null gives 1.
        return this == null ? obj == null ? 0 : -1 : obj == null ? 1 : this._tag != obj._tag ? this._tag - obj._tag : 0;
    }
    /// <summary>
    /// An argument that is not an ApprovalDecision fails the cast and throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => this.CompareTo((ApprovalDecision)obj);
    public int CompareTo(object obj, IComparer comp)
    {
        ApprovalDecision approvalDecision = (ApprovalDecision)obj;
        // Same ordering as the typed overload; the comparer is never consulted because the cases
        // carry no data to compare.
        return this == null ? approvalDecision == null ? 0 : -1 : approvalDecision == null ? 1 : this._tag != approvalDecision._tag ? this._tag - approvalDecision._tag : 0;
    }
    /// <summary>
    /// The hash is the tag itself, so Approve hashes to 0 and Reject to 1, which keeps hashing
    /// consistent with Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => this == null ? 0 : this._tag;
    public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// Two values are equal exactly when their tags match; the comparer is ignored for the same
    /// reason as in comparison.
    /// </summary>
    public bool Equals(ApprovalDecision obj, IEqualityComparer comp) => this == null ? obj == null : obj != null && this._tag == obj._tag;

    public bool Equals(object obj, IEqualityComparer comp) => obj is ApprovalDecision approvalDecision && this.Equals(approvalDecision, comp);

    public bool Equals(ApprovalDecision obj) => this == null ? obj == null : obj != null && this._tag == obj._tag;

    /// <summary>
    /// An argument of any other type, including null, gives false rather than throwing.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is ApprovalDecision approvalDecision && this.Equals(approvalDecision);
}
