/*
 * Represents a node's kind as a closed set of nested subclasses: each case reports a fixed Tag
 * and, except the trigger, wraps one payload. Callers create cases through the New* factories or
 * the shared Trigger instance. They tell cases apart with the Is* properties or by matching on the
 * nested types. Equality and hashing read the abstract Value, so two details are equal only when
 * their tags match and their payloads compare equal.
 */
using System;
using System.Collections;
using Jalbeno.Absences.Config;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>What a node of a running request is: an approval step (case 0), the trigger, a condition (removed before the request starts) or a notification.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class AbsentApprovalNodeDetails : IEquatable<AbsentApprovalNodeDetails>, IStructuralEquatable
{
    /// <summary>
    /// Tag numbers of the cases. Approval is 0 although it is listed fourth, so code that stores or
    /// switches on the raw number must use these constants and not the declaration order.
    /// </summary>
    public static class Tags
    {
        public const int Trigger = 1;
        public const int DepartmentOrWorkareaCondition = 2;
        public const int ContractTypeOrContractTypeCategoryCondition = 3;
        public const int Approval = 0;
        public const int NotifyUsers = 4;
    }

    /// <summary>
    /// Internal, so subclasses can only be declared inside this assembly; the nested classes below
    /// are the cases.
    /// </summary>
    internal AbsentApprovalNodeDetails() { }

    /// <summary>
    /// Each case overrides this with its constant from Tags, and the Is* properties compare against
    /// it.
    /// </summary>
    public abstract int Tag { get; }
    public bool IsTrigger => Tag == Tags.Trigger;
    public bool IsDepartmentOrWorkareaCondition => Tag == Tags.DepartmentOrWorkareaCondition;
    public bool IsContractTypeOrContractTypeCategoryCondition => Tag == Tags.ContractTypeOrContractTypeCategoryCondition;
    public bool IsApproval => Tag == Tags.Approval;
    public bool IsNotifyUsers => Tag == Tags.NotifyUsers;

    /// <summary>
    /// The trigger carries no data, so one shared instance serves every trigger node. Any other
    /// _Trigger still equals it, since tag and null payload match.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AbsentApprovalNodeDetails Trigger { get; } = new _Trigger();
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static AbsentApprovalNodeDetails NewDepartmentOrWorkareaCondition(Jalbeno.Absences.Config.DepartmentOrWorkareaCondition item) => new DepartmentOrWorkareaCondition(item);
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static AbsentApprovalNodeDetails NewContractTypeOrContractTypeCategoryCondition(Jalbeno.Absences.Config.ContractTypeOrContractTypeCategoryCondition item) => new ContractTypeOrContractTypeCategoryCondition(item);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AbsentApprovalNodeDetails NewApproval(ApprovalStep item) => new Approval(item);
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static AbsentApprovalNodeDetails NewNotifyUsers(Absents.NotifyUsers item) => new NotifyUsers(item);

    [Serializable]
    internal sealed class _Trigger : AbsentApprovalNodeDetails
    {
        public override int Tag => Tags.Trigger;
        /// <summary>
        /// No payload, so equality and hashing for triggers rest on the tag alone.
        /// </summary>
        internal override object Value => null;
    }

    [Serializable]
    public sealed class DepartmentOrWorkareaCondition : AbsentApprovalNodeDetails
    {
        internal readonly Jalbeno.Absences.Config.DepartmentOrWorkareaCondition item;
        internal DepartmentOrWorkareaCondition(Jalbeno.Absences.Config.DepartmentOrWorkareaCondition item) => this.item = item;
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)] public Jalbeno.Absences.Config.DepartmentOrWorkareaCondition Item => item;
        public override int Tag => Tags.DepartmentOrWorkareaCondition;
        internal override object Value => item;
    }

    [Serializable]
    public sealed class ContractTypeOrContractTypeCategoryCondition : AbsentApprovalNodeDetails
    {
        internal readonly Jalbeno.Absences.Config.ContractTypeOrContractTypeCategoryCondition item;
        internal ContractTypeOrContractTypeCategoryCondition(Jalbeno.Absences.Config.ContractTypeOrContractTypeCategoryCondition item) => this.item = item;
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)] public Jalbeno.Absences.Config.ContractTypeOrContractTypeCategoryCondition Item => item;
        public override int Tag => Tags.ContractTypeOrContractTypeCategoryCondition;
        internal override object Value => item;
    }

    [Serializable]
    public sealed class Approval : AbsentApprovalNodeDetails
    {
        internal readonly ApprovalStep item;
        internal Approval(ApprovalStep item) => this.item = item;
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)] public ApprovalStep Item => item;
        public override int Tag => Tags.Approval;
        internal override object Value => item;
    }

    [Serializable]
    public sealed class NotifyUsers : AbsentApprovalNodeDetails
    {
        internal readonly Absents.NotifyUsers item;
        internal NotifyUsers(Absents.NotifyUsers item) => this.item = item;
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)] public Absents.NotifyUsers Item => item;
        public override int Tag => Tags.NotifyUsers;
        internal override object Value => item;
    }

    /// <summary>
    /// The case's payload as an object: the single value that the equality and hash members
    /// compare.
    /// </summary>
    internal abstract object Value { get; }
    /// <summary>
    /// Hashes the payload wrapped in a one-element array, then adds the tag so the case kind
    /// contributes to the hash. For a trigger the array holds just null.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => Structural.Hash(new[] { Value }, comp) + Tag;
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(AbsentApprovalNodeDetails obj) => obj != null && Tag == obj.Tag && Structural.Equal(new[] { Value }, new[] { obj.Value });
    /// <summary>
    /// Works like the typed Equals but passes comp on to the payload comparison. An object of
    /// another type, or null, gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is AbsentApprovalNodeDetails d && Tag == d.Tag && Structural.Equal(new[] { Value }, new[] { d.Value }, comp);
    public override bool Equals(object obj) => Equals(obj as AbsentApprovalNodeDetails);
}
