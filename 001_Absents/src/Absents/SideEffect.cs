/*
 * Describes two kinds of side effect as an F# union: sending an Email, or running the absence
 * approval workflow for an int. Each case is a nested subclass that holds its payload in a
 * readonly item field. Because the constructors are internal, values are built only through
 * NewSendEmail and NewRunAbsenceApprovalWorkflow. Tag, CaseName, ordering, equality and hashing
 * all branch on the runtime type, comparing tags first and payloads only when the cases match.
 * Small debugger view classes expose just the payload when a value is inspected.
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
public abstract class SideEffect : IStructuralEquatable, IComparable<SideEffect>, IEquatable<SideEffect>, IComparable, IStructuralComparable
{
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static SideEffect NewSendEmail(Email item) => new SendEmail(item);
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSendEmail => this is SendEmail;
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static SideEffect NewRunAbsenceApprovalWorkflow(int item) => new RunAbsenceApprovalWorkflow(item);
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRunAbsenceApprovalWorkflow => this is RunAbsenceApprovalWorkflow;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => this is RunAbsenceApprovalWorkflow ? 1 : 0;
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SideEffect, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SideEffect, string>, Unit, string, string, SideEffect>("%+A")).Invoke(this);
    public int CompareTo(SideEffect obj)
    {
        // Different cases order by tag, so every SendEmail sorts before every
        // RunAbsenceApprovalWorkflow. Equal tags compare payloads, the Email through its
        // structural CompareTo with the generic comparer and the int directly; for example,
        // workflow 3 against workflow 7 gives a negative result. Null counts as smallest.
        return this == null ? obj == null ? 0 : -1 : obj == null ? 1 : (Tag == obj.Tag ? this is SendEmail ? ((SendEmail)this).item.CompareTo(((SendEmail)obj).item, LanguagePrimitives.GenericComparer) : ((RunAbsenceApprovalWorkflow)this).item.CompareTo(((RunAbsenceApprovalWorkflow)obj).item) : Tag - obj.Tag);
    }
    public int CompareTo(object obj) => this.CompareTo((SideEffect)obj);
    public int CompareTo(object obj, IComparer comp)
    {
        var sideEffect = (SideEffect)obj;
        // Same as the typed overload, except that the supplied comparer, not the generic one, is
        // passed down to the Email comparison. An argument that is not a SideEffect throws on the
        // cast.
        return this == null ? sideEffect == null ? 0 : -1 : sideEffect == null ? 1 : (Tag == sideEffect.Tag ? this is SendEmail ? ((SendEmail)this).item.CompareTo(((SendEmail)sideEffect).item, comp) : ((RunAbsenceApprovalWorkflow)this).item.CompareTo(((RunAbsenceApprovalWorkflow)sideEffect).item) : Tag - sideEffect.Tag);
    }
    public int GetHashCode(IEqualityComparer comp)
    {
        // Adds (tag << 6) + (tag >> 2) to the payload hash and the fixed constant; that term is 0
        // for SendEmail and 64 for the workflow case. For example, RunAbsenceApprovalWorkflow 5
        // hashes to -1640531527 + 5 + 64 = -1640531458. A SendEmail's hash depends on the comparer
        // handed to Email.
        return this == null ? 0 : this is SendEmail ? -1640531527 + (((SendEmail)this).item.GetHashCode(comp) + ((0 << 6) + (0 >> 2))) : -1640531527 + (((RunAbsenceApprovalWorkflow)this).item + ((1 << 6) + (1 >> 2)));
    }
    /// <summary>
    /// Uses the generic equality comparer so that the parameterless hash agrees with structural
    /// equality.
    /// </summary>
    public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(SideEffect obj, IEqualityComparer comp)
    {
        // Checks the tag before casting obj to a payload type, so a SendEmail is never cast to the
        // workflow case. It then compares payloads, the Email with the given comparer and the int
        // by value.
        return this == null ? obj == null : obj != null && Tag == obj.Tag && (this is SendEmail ? ((SendEmail)this).item.Equals(((SendEmail)obj).item, comp) : ((RunAbsenceApprovalWorkflow)this).item == ((RunAbsenceApprovalWorkflow)obj).item);
    }

    public bool Equals(object obj, IEqualityComparer comp) => obj is SideEffect sideEffect && this.Equals(sideEffect, comp);

    public string CaseName()
    {
        // Returns the case name as text, falling back to SendEmail for anything that is not the
        // workflow case, in the same way as Tag.
        return this is RunAbsenceApprovalWorkflow ? nameof(RunAbsenceApprovalWorkflow) : nameof(SendEmail);
    }

    public bool Equals(SideEffect obj)
    {
        // Works like the comparer overload but uses Email's own Equals without a comparer.
        return this == null ? obj == null : obj != null && Tag == obj.Tag && (this is SendEmail ? ((SendEmail)this).item.Equals(((SendEmail)obj).item) : ((RunAbsenceApprovalWorkflow)this).item == ((RunAbsenceApprovalWorkflow)obj).item);
    }

    public sealed override bool Equals(object obj) => obj is SideEffect sideEffect && this.Equals(sideEffect);
    [DebuggerTypeProxy(typeof(SendEmailDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class SendEmail : SideEffect
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Email item;
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Email Item => this.item;
        [DebuggerNonUserCode]
        internal SendEmail(Email item) => this.item = item;
    }
    [DebuggerTypeProxy(typeof(RunAbsenceApprovalWorkflowDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class RunAbsenceApprovalWorkflow : SideEffect
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item;
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public int Item => this.item;
        [DebuggerNonUserCode]
        internal RunAbsenceApprovalWorkflow(int item) => this.item = item;
    }
    [SpecialName]
    internal class SendEmailDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SendEmail _obj;
        [DebuggerNonUserCode]
        public SendEmailDebugView(SendEmail obj) => this._obj = obj;
        [DebuggerNonUserCode]
        public Email Item => this._obj.item;
    }
    [SpecialName]
    internal class RunAbsenceApprovalWorkflowDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal RunAbsenceApprovalWorkflow _obj;
        [DebuggerNonUserCode]
        public RunAbsenceApprovalWorkflowDebugView(RunAbsenceApprovalWorkflow obj) => this._obj = obj;
        [DebuggerNonUserCode]
        public int Item => this._obj.item;
    }

    /// <summary>
    /// Keeps the fields, nested types and properties of SideEffect from being trimmed, because
    /// reflective printing and serialization find the cases by name. The internal constructor
    /// limits subclasses to this assembly.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SideEffect))]
    [DebuggerNonUserCode]
    internal SideEffect()
    {
    }
}
