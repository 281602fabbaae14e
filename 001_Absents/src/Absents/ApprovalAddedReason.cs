/*
 * Holds one of five tagged alternatives as an F# union. An integer tag from 0 to 4 picks the
 * alternative, and some alternatives carry a UserId, a ProductionId or a RoleTypeId. The two
 * alternatives without data (tags 0 and 3) are served from shared static instances. The three with
 * data are nested subclasses that store their fields and are created through the New... factories.
 * Equality and hashing branch on the tag first and then compare or mix that case's fields, while
 * ordering is handed to comparers in AbsenceApprovalHelpers, and nested view classes shape what
 * the debugger shows for each data case.
 */
namespace Absents;

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

/// <summary>
/// The SumType mapping lets F# code see the nested subclasses as union cases, and
/// RequireQualifiedAccess makes F# callers write the type name before each case.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public class ApprovalAddedReason : System.IEquatable<ApprovalAddedReason>, IStructuralEquatable, System.IComparable<ApprovalAddedReason>, System.IComparable, IStructuralComparable {
    /// <summary>
    /// The tag selects the case: 0 StaticalyDefined, 1 StaticalyDefinedByGroup, 2
    /// PersonHasRoleInProduction, 3 AdminFallbackNoPersonsWithUsers, 4 ManuallyAdded. The IsX
    /// properties and the switches in Equals and GetHashCode all branch on it, and their casts rely
    /// on each tag belonging to its matching subclass.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Shared tag 0 instance, so the StaticalyDefined property returns the same object on every
    /// call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ApprovalAddedReason _unique_StaticalyDefined = new ApprovalAddedReason(0);

    /// <summary>
    /// Shared tag 3 instance, so the AdminFallbackNoPersonsWithUsers property returns the same
    /// object on every call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ApprovalAddedReason _unique_AdminFallbackNoPersonsWithUsers = new ApprovalAddedReason(3);

    /// <summary>
    /// Stores only the tag, and each data subclass passes its fixed tag here. DynamicDependency
    /// asks the trimmer to keep this type's fields, properties and nested types, so reflection over
    /// them still works after trimming.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes, typeof(ApprovalAddedReason))]
    [DebuggerNonUserCode]
    internal ApprovalAddedReason(int _tag) {
        this._tag = _tag;
    }

    /// <summary>
    /// Hands out the shared instance instead of allocating. Equality compares by tag, not by
    /// reference, so a separately built tag 0 value would still be equal.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ApprovalAddedReason StaticalyDefined { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_StaticalyDefined; }
    /// <summary>Check if this is the case</summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStaticalyDefined { [DebuggerNonUserCode] get => this.Tag == 0; }

    ///<summary>Creates a new instance of the case</summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ApprovalAddedReason NewStaticalyDefinedByGroup(UserId groupId) => new StaticalyDefinedByGroup(groupId);
    /// <summary>Check if this is the case</summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStaticalyDefinedByGroup { [DebuggerNonUserCode] get => this.Tag == 1; }

    ///<summary>Creates a new instance of the case</summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ApprovalAddedReason NewPersonHasRoleInProduction(ProductionId productionId, RoleTypeId roleTypeId) => new PersonHasRoleInProduction(productionId, roleTypeId);
    /// <summary>Check if this is the case</summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPersonHasRoleInProduction { [DebuggerNonUserCode] get => this.Tag == 2; }

    /// <summary>
    /// Tag 3 counterpart of StaticalyDefined: it returns the shared instance and carries no data.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ApprovalAddedReason AdminFallbackNoPersonsWithUsers { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get => _unique_AdminFallbackNoPersonsWithUsers; }
    /// <summary>Check if this is the case</summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAdminFallbackNoPersonsWithUsers { [DebuggerNonUserCode] get => this.Tag == 3; }

    ///<summary>Creates a new instance of the case</summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static ApprovalAddedReason NewManuallyAdded(UserId addedBy) => new ManuallyAdded(addedBy);
    /// <summary>Check if this is the case</summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsManuallyAdded { [DebuggerNonUserCode] get => this.Tag == 4; }
    /// <summary>
    /// Public read of _tag. Each IsX property compares this value with its own case number.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag { [DebuggerNonUserCode] get => _tag; }

    /// <summary>
    /// Builds the text shown by the DebuggerDisplay attributes on this class and on each case
    /// subclass. It uses the FSharp.Core printf pattern "%+0.8A", which is flagged differently from
    /// the one in ToString.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => PrintFormatToString(new PrintfFormat<FSharpFunc<ApprovalAddedReason, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

    /// <summary>
    /// Uses FSharp.Core structured "%+A" printing, so a data case prints its case name together
    /// with its field values.
    /// </summary>
    override public string ToString() => PrintFormatToString(new PrintfFormat<FSharpFunc<ApprovalAddedReason, string>, Unit, string, string, ApprovalAddedReason>("%+A")).Invoke(this);

    /// <summary>
    /// Ordering is left to CompareApprovalReasons, and only the null argument is handled here. A
    /// null argument makes this instance sort after it, so the result is 1.
    /// </summary>
    public int CompareTo(ApprovalAddedReason? obj) => this == null ? (obj == null ? 0 : -1) : (obj == null ? 1 : AbsenceApprovalHelpers.AbsenceAndPermissionComparers.CompareApprovalReasons(this, obj, null));

    /// <summary>
    /// The explicit cast throws InvalidCastException for an object of another type, unlike
    /// Equals(object), which returns false. A null argument passes through the cast and yields 1.
    /// </summary>
    public int CompareTo(object? obj) {
        return CompareTo((ApprovalAddedReason?)obj);
    }

    /// <summary>
    /// Applies the same null rules as CompareTo and passes the supplied comparer on to
    /// CompareApprovalReasonsWith. A wrong argument type also throws at the cast.
    /// </summary>
    public int CompareTo(object? obj, IComparer comp) {
        ApprovalAddedReason? other = (ApprovalAddedReason?)obj;
        return this == null ? (other == null ? 0 : -1) : (other == null ? 1 : AbsenceApprovalHelpers.AbsenceAndPermissionComparers.CompareApprovalReasonsWith(comp, this, other, null));
    }

    /// <summary>
    /// Each data case starts from its tag number and folds in each field as hash = -1640531527 +
    /// (fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)). For tag 1 the shift term is (1 &lt;&lt;
    /// 6) + (1 &gt;&gt; 2) = 64 + 0, so the result is -1640531527 + groupHash + 64.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        if (this == null) {
            return 0;
        }
        else {
            int hash = 0;
            // Tags 0 and 3 reach default and hash to the tag itself. Equals treats any two values
            // with the same data-free tag as equal, so their hashes match.
            switch (Tag) {
                case 1: { StaticalyDefinedByGroup reason = (StaticalyDefinedByGroup)this;
                        hash = 1;
                        hash = -1640531527 + (reason.groupId.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash; }
                case 2: { PersonHasRoleInProduction reason = (PersonHasRoleInProduction)this;
                        // Tag 2 mixes roleTypeId before productionId. Starting from 2, the shift
                        // term is (2 << 6) + (2 >> 2) = 128, and the first result then seeds the
                        // productionId step, so swapping the two lines changes every hash of this
                        // case.
                        hash = 2;
                        hash = -1640531527 + (reason.roleTypeId.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        hash = -1640531527 + (reason.productionId.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash; }
                case 4: { ManuallyAdded reason = (ManuallyAdded)this;
                        // For tag 4 the shift term is (4 << 6) + (4 >> 2) = 256 + 1 = 257, which
                        // is added to the addedBy hash and the constant.
                        hash = 4;
                        hash = -1640531527 + (reason.addedBy.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash; }
                default:
                    return this._tag;
            }
        }
    }

    /// <summary>
    /// Routes through the IEqualityComparer overload with FSharp.Core's generic equality comparer.
    /// Sealing it keeps the case subclasses from replacing it.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Two values are equal only when their tags match and, for a data case, every field matches
    /// under comp. A tag mismatch returns false before any cast, so the casts below run only on two
    /// values of the same case.
    /// </summary>
    public bool Equals(ApprovalAddedReason? obj, IEqualityComparer comp) {
        if (this == null) {
            return obj == null;
        }
        else {
            if (obj != null) {
                int thisTag = this._tag;
                int otherTag = obj._tag;
                if (thisTag == otherTag) {
                    switch (Tag) {
                        case 1: { StaticalyDefinedByGroup left = (StaticalyDefinedByGroup)this;
                                StaticalyDefinedByGroup right = (StaticalyDefinedByGroup)obj;
                                return left.groupId.Equals(right.groupId, comp); }
                        case 2: { PersonHasRoleInProduction left = (PersonHasRoleInProduction)this;
                                PersonHasRoleInProduction right = (PersonHasRoleInProduction)obj;
                                // For tag 2, production ids are checked first and role type ids
                                // only when those match, and both must be equal.
                                return left.productionId.Equals(right.productionId, comp) ? left.roleTypeId.Equals(right.roleTypeId, comp) : false; }
                        case 4: { ManuallyAdded left = (ManuallyAdded)this;
                                ManuallyAdded right = (ManuallyAdded)obj;
                                return left.addedBy.Equals(right.addedBy, comp); }
                        // Tags 0 and 3 carry no fields, so matching tags alone make the values
                        // equal.
                        default:
                            return true;
                    }
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Returns false instead of throwing when obj is null or of another type.
    /// </summary>
    public bool Equals(object? obj, IEqualityComparer comp) {
        return obj is ApprovalAddedReason ? this.Equals((ApprovalAddedReason)obj, comp) : false;
    }

    /// <summary>
    /// Uses the same tag-then-fields logic as the comparer overload, but each field uses its own
    /// Equals without a comparer.
    /// </summary>
    public bool Equals(ApprovalAddedReason? obj) {
        if (this == null) {
            return obj == null;
        }
        else {
            if (obj != null) {
                if (this._tag == obj._tag) {
                    switch (Tag) {
                        case 1: { StaticalyDefinedByGroup left = (StaticalyDefinedByGroup)this;
                                StaticalyDefinedByGroup right = (StaticalyDefinedByGroup)obj;
                                return left.groupId.Equals(right.groupId); }
                        case 2: { PersonHasRoleInProduction left = (PersonHasRoleInProduction)this;
                                PersonHasRoleInProduction right = (PersonHasRoleInProduction)obj;
                                return left.productionId.Equals(right.productionId) ? left.roleTypeId.Equals(right.roleTypeId) : false; }
                        case 4: { ManuallyAdded left = (ManuallyAdded)this;
                                ManuallyAdded right = (ManuallyAdded)obj;
                                return left.addedBy.Equals(right.addedBy); }
                        default:
                            return true;
                    }
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Returns false for null or for any object that is not an ApprovalAddedReason, and otherwise
    /// uses the typed Equals.
    /// </summary>
    public sealed override bool Equals(object? obj) => obj is ApprovalAddedReason ? Equals((ApprovalAddedReason)obj) : false;


    /// <summary>
    /// Tag 1 case holding one UserId in groupId. Callers build it through
    /// NewStaticalyDefinedByGroup, because the constructor is internal.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ApprovalAddedReason.StaticalyDefinedByGroupDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class StaticalyDefinedByGroup : ApprovalAddedReason {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UserId groupId;

        /// <summary>
        /// Passes tag 1 to the base constructor. The readonly field is set once here and never
        /// changes afterwards.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ApprovalAddedReason))]
        [DebuggerNonUserCode]
        internal StaticalyDefinedByGroup(UserId groupId) : base(1) {
            this.groupId = groupId;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public UserId GroupId { [DebuggerNonUserCode] get => this.groupId; }
    }


    /// <summary>
    /// Tag 2 case holding a ProductionId and a RoleTypeId. The CompilationMapping attributes give
    /// them field positions 0 and 1 in that order.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ApprovalAddedReason.PersonHasRoleInProductionDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PersonHasRoleInProduction : ApprovalAddedReason {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ProductionId productionId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RoleTypeId roleTypeId;

        /// <summary>
        /// Passes tag 2 to the base constructor and stores both identifiers, which are readonly
        /// from then on.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ApprovalAddedReason))]
        [DebuggerNonUserCode]
        internal PersonHasRoleInProduction(ProductionId productionId, RoleTypeId roleTypeId) : base(2) {
            this.productionId = productionId;
            this.roleTypeId = roleTypeId;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ProductionId ProductionId { [DebuggerNonUserCode] get => this.productionId; }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public RoleTypeId RoleTypeId { [DebuggerNonUserCode] get => this.roleTypeId; }
    }


    /// <summary>
    /// Tag 4 case holding the UserId in addedBy. Callers build it through NewManuallyAdded.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ApprovalAddedReason.ManuallyAddedDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ManuallyAdded : ApprovalAddedReason {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UserId addedBy;

        /// <summary>
        /// Passes tag 4 to the base constructor and stores addedBy once.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ApprovalAddedReason))]
        [DebuggerNonUserCode]
        internal ManuallyAdded(UserId addedBy) : base(4) {
            this.addedBy = addedBy;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public UserId AddedBy { [DebuggerNonUserCode] get => this.addedBy; }
    }

    /// <summary>
    /// Debugger proxy for StaticalyDefinedByGroup, named by that class's DebuggerTypeProxy
    /// attribute. The debugger wraps the case object in this view and shows GroupId, while the
    /// wrapped object stays hidden.
    /// </summary>
    [SpecialName]
    internal class StaticalyDefinedByGroupDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ApprovalAddedReason.StaticalyDefinedByGroup _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ApprovalAddedReason))]
        [DebuggerNonUserCode]
        public StaticalyDefinedByGroupDebugView(ApprovalAddedReason.StaticalyDefinedByGroup obj) {
            this._obj = obj;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public UserId GroupId { [DebuggerNonUserCode] get =>     this._obj.groupId; }
    }

    /// <summary>
    /// Debugger proxy for PersonHasRoleInProduction. It exposes ProductionId and RoleTypeId by
    /// reading the wrapped case's fields directly.
    /// </summary>
    [SpecialName]
    internal class PersonHasRoleInProductionDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ApprovalAddedReason.PersonHasRoleInProduction _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ApprovalAddedReason))]
        [DebuggerNonUserCode]
        public PersonHasRoleInProductionDebugView(ApprovalAddedReason.PersonHasRoleInProduction obj) {
            this._obj = obj;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ProductionId ProductionId { [DebuggerNonUserCode] get =>     this._obj.productionId; }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public RoleTypeId RoleTypeId { [DebuggerNonUserCode] get =>     this._obj.roleTypeId; }
    }

    /// <summary>
    /// Debugger proxy for ManuallyAdded. It exposes AddedBy from the wrapped case's field.
    /// </summary>
    [SpecialName]
    internal class ManuallyAddedDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ApprovalAddedReason.ManuallyAdded _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ApprovalAddedReason))]
        [DebuggerNonUserCode]
        public ManuallyAddedDebugView(ApprovalAddedReason.ManuallyAdded obj) {
            this._obj = obj;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public UserId AddedBy { [DebuggerNonUserCode] get =>     this._obj.addedBy; }
    }
}
