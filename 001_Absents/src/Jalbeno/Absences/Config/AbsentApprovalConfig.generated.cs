/*
 * Represents one node of an absence approval configuration as an F# style tagged union with six
 * cases: a payload-free Trigger and five cases that each wrap one condition or step value. The
 * base class holds an integer tag from 0 to 5, and each payload case is a nested subclass that
 * passes its fixed tag to the base constructor and stores its value in an item field. The Trigger
 * singleton and the New* factories create values, and the Is* properties test the tag. The
 * equality, hashing and ordering members first compare tags, then cast both sides to the matching
 * subclass and delegate to the payload. Nested view classes expose each payload to the debugger.
 */
using Microsoft.FSharp.Core;

using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

namespace Jalbeno.Absences.Config
{
    /// <summary>
    /// The attributes mark the class as an F# union (SumType) whose cases must be written
    /// qualified, as in AbsentApprovalConfigNodeDetails.Trigger. IEquatable, IComparable and the
    /// structural interfaces let F# generic equality and comparison, and .NET collections, use the
    /// members below.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [RequireQualifiedAccess]
    public class AbsentApprovalConfigNodeDetails : IEquatable<AbsentApprovalConfigNodeDetails>, IStructuralEquatable, IComparable<AbsentApprovalConfigNodeDetails>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// _tag holds the case number, 0 to 5, and is the only value the Is* properties and the
        /// equality, hash and compare members inspect before casting. It must match the runtime
        /// subclass: a tag of 1 on any object other than a DepartmentOrWorkareaCondition would make
        /// the casts below throw InvalidCastException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// Trigger carries no payload, so this one shared instance with tag 0 stands for Trigger.
        /// Every value obtained through the Trigger property is therefore the same reference.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AbsentApprovalConfigNodeDetails _unique_Trigger = new AbsentApprovalConfigNodeDetails(0);
        /// <summary>
        /// DynamicDependency keeps this class's fields, properties and nested types through
        /// trimming whenever this constructor is kept. The reflection-based %A printing in ToString
        /// and __DebugDisplay relies on finding those members.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsentApprovalConfigNodeDetails))]
        [DebuggerNonUserCode]
        internal AbsentApprovalConfigNodeDetails(int _tag)
        {
            // Subclass constructors call this with their fixed tag, 1 to 5. Only the Trigger
            // singleton is built here with 0.
            this._tag = _tag;
        }

        /// <summary>
        /// Returns the shared instance rather than creating a new object, so callers never allocate
        /// for Trigger.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AbsentApprovalConfigNodeDetails Trigger
        {
            // UnionCase 0 tells F# reflection and pattern matching that this getter produces case
            // 0 of the union.
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return _unique_Trigger;
            }
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsTrigger
        {
            [DebuggerNonUserCode]
            get
            {
                // Tests the tag rather than the runtime type, because a Trigger is an instance of
                // the base class itself and not of a subclass.
                return Tag == 0;
            }
        }

        /// <summary>
        /// Each New* factory wraps its argument in a new subclass instance that carries the
        /// matching tag. The argument is stored as given, with no check made here.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static AbsentApprovalConfigNodeDetails NewDepartmentOrWorkareaCondition(Jalbeno.Absences.Config.DepartmentOrWorkareaCondition item)
        {
            // The nested case class has the same simple name as the payload type. That is why the
            // parameter type is written with its full namespace.
            return new AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition(item);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsDepartmentOrWorkareaCondition
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 1;
            }
        }

        /// <summary>
        /// Case 2 factory. As with case 1, the payload type shares the case name, so the parameter
        /// type is written with its namespace.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static AbsentApprovalConfigNodeDetails NewContractTypeOrContractTypeCategoryCondition(Jalbeno.Absences.Config.ContractTypeOrContractTypeCategoryCondition item)
        {
            return new AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition(item);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsContractTypeOrContractTypeCategoryCondition
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 2;
            }
        }

        /// <summary>
        /// Case 3 factory. Its payload type name, StaticApprovalStep, differs from the case name,
        /// so it needs no namespace qualifier.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static AbsentApprovalConfigNodeDetails NewStaticApproval(StaticApprovalStep item)
        {
            return new AbsentApprovalConfigNodeDetails.StaticApproval(item);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsStaticApproval
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 3;
            }
        }

        /// <summary>
        /// Case 4 factory. It wraps a ProductionRoleApprovalStep in a ProductionRoleApproval
        /// instance with tag 4.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static AbsentApprovalConfigNodeDetails NewProductionRoleApproval(ProductionRoleApprovalStep item)
        {
            return new AbsentApprovalConfigNodeDetails.ProductionRoleApproval(item);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsProductionRoleApproval
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 4;
            }
        }

        /// <summary>
        /// Case 5 has the highest tag, so in CompareTo a NotifyUsers value sorts after values of
        /// every other case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        public static AbsentApprovalConfigNodeDetails NewNotifyUsers(NotifyUsersStep item)
        {
            return new AbsentApprovalConfigNodeDetails.NotifyUsers(item);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsNotifyUsers
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 5;
            }
        }

        /// <summary>
        /// Tag exposes _tag read-only. Callers can switch on it instead of testing the Is*
        /// properties one by one, with 0 for Trigger through 5 for NotifyUsers.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// __DebugDisplay feeds the DebuggerDisplay attribute on this class and its subclasses. It
        /// formats the value with F# %A structured printing, using a different format string from
        /// ToString.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Config.AbsentApprovalConfigNodeDetails, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        /// <summary>
        /// Prints the case name and payload with F# %A structured formatting, which reads the
        /// value's fields by reflection.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Config.AbsentApprovalConfigNodeDetails, string>, Unit, string, string, Config.AbsentApprovalConfigNodeDetails>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders values by tag first and by payload second. Values of different cases compare by
        /// tag difference: Trigger (0) against NotifyUsers (5) gives -5. Two StaticApproval values
        /// give whatever their StaticApprovalStep payloads return. A null argument sorts before any
        /// value.
        /// </summary>
        public int CompareTo(AbsentApprovalConfigNodeDetails obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Both tags are read straight from the field, so the decision below needs no
                    // casts.
                    int thisTag = _tag;
                    int otherTag = obj._tag;
                    if (thisTag == otherTag)
                    {
                        // The tags are equal here, so each cast to one subclass matches the
                        // runtime type of both values.
                        switch (Tag)
                        {
                            case 1:
                                {
                                    AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition left = (AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition)this;
                                    AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition right = (AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition)obj;
                                    // The F# generic comparer is passed down, so the payloads are
                                    // ordered the way F# structural compare would order them.
                                    return left.item.CompareTo(right.item, LanguagePrimitives.GenericComparer);
                                }
                            case 2:
                                {
                                    AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition left = (AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition)this;
                                    AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition right = (AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition)obj;
                                    return left.item.CompareTo(right.item, LanguagePrimitives.GenericComparer);
                                }
                            case 3:
                                {
                                    AbsentApprovalConfigNodeDetails.StaticApproval left = (AbsentApprovalConfigNodeDetails.StaticApproval)this;
                                    AbsentApprovalConfigNodeDetails.StaticApproval right = (AbsentApprovalConfigNodeDetails.StaticApproval)obj;
                                    return left.item.CompareTo(right.item, LanguagePrimitives.GenericComparer);
                                }
                            case 4:
                                {
                                    AbsentApprovalConfigNodeDetails.ProductionRoleApproval left = (AbsentApprovalConfigNodeDetails.ProductionRoleApproval)this;
                                    AbsentApprovalConfigNodeDetails.ProductionRoleApproval right = (AbsentApprovalConfigNodeDetails.ProductionRoleApproval)obj;
                                    return left.item.CompareTo(right.item, LanguagePrimitives.GenericComparer);
                                }
                            case 5:
                                {
                                    AbsentApprovalConfigNodeDetails.NotifyUsers left = (AbsentApprovalConfigNodeDetails.NotifyUsers)this;
                                    AbsentApprovalConfigNodeDetails.NotifyUsers right = (AbsentApprovalConfigNodeDetails.NotifyUsers)obj;
                                    return left.item.CompareTo(right.item, LanguagePrimitives.GenericComparer);
                                }
                            // Only tag 0, Trigger, reaches this branch. It has no payload, so two
                            // Triggers compare as equal.
                            default:
                                return 0;
                        }
                    }

                    // Tags range from 0 to 5, so the subtraction cannot overflow. Its sign orders
                    // values by case number.
                    return thisTag - otherTag;
                }

                // A non-null value sorts after a null argument.
                return 1;
            }

            if (obj != null)
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Casts directly, so a non-null argument of another type throws InvalidCastException. A
        /// null argument reaches the typed overload and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((Config.AbsentApprovalConfigNodeDetails)obj);
        }
        /// <summary>
        /// IStructuralComparable version. It uses the same tag-then-payload order as the typed
        /// CompareTo, but hands the caller's comparer to the payload instead of the F# generic
        /// comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // This cast throws InvalidCastException when obj is of another type. A null passes the
            // cast and is handled just below.
            Config.AbsentApprovalConfigNodeDetails other = (Config.AbsentApprovalConfigNodeDetails)obj;
            if (this != null)
            {
                if (other == null)
                {
                    return 1;
                }

                int thisTag = _tag;
                int otherTag = other._tag;
                if (thisTag == otherTag)
                {
                    switch (Tag)
                    {
                        case 1:
                            {
                                AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition left = (AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition)this;
                                AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition right = (AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition)other;
                                // Passing comp on lets an outer structural comparison apply one
                                // comparer through the whole nested value.
                                return left.item.CompareTo(right.item, comp);
                            }
                        case 2:
                            {
                                AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition left = (AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition)this;
                                AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition right = (AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition)other;
                                return left.item.CompareTo(right.item, comp);
                            }
                        case 3:
                            {
                                AbsentApprovalConfigNodeDetails.StaticApproval left = (AbsentApprovalConfigNodeDetails.StaticApproval)this;
                                AbsentApprovalConfigNodeDetails.StaticApproval right = (AbsentApprovalConfigNodeDetails.StaticApproval)other;
                                return left.item.CompareTo(right.item, comp);
                            }
                        case 4:
                            {
                                AbsentApprovalConfigNodeDetails.ProductionRoleApproval left = (AbsentApprovalConfigNodeDetails.ProductionRoleApproval)this;
                                AbsentApprovalConfigNodeDetails.ProductionRoleApproval right = (AbsentApprovalConfigNodeDetails.ProductionRoleApproval)other;
                                return left.item.CompareTo(right.item, comp);
                            }
                        case 5:
                            {
                                AbsentApprovalConfigNodeDetails.NotifyUsers left = (AbsentApprovalConfigNodeDetails.NotifyUsers)this;
                                AbsentApprovalConfigNodeDetails.NotifyUsers right = (AbsentApprovalConfigNodeDetails.NotifyUsers)other;
                                return left.item.CompareTo(right.item, comp);
                            }
                        default:
                            // Trigger again: with no payload, equal tags mean equal values.
                            return 0;
                    }
                }

                // Same tag-difference rule as the typed CompareTo. For example,
                // ContractTypeOrContractTypeCategoryCondition (2) against StaticApproval (3) gives
                // -1.
                return thisTag - otherTag;
            }

            if (other != null)
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Combines the tag with the payload hash, so values that Equals(obj, comp) treats as equal
        /// hash alike. For a payload case with tag t, the code adds (t &lt;&lt; 6) + (t &gt;&gt; 2)
        /// to the payload hash and then adds a fixed constant. For tag 1 that is 64 + 0, giving
        /// -1640531527 + payloadHash + 64.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                switch (Tag)
                {
                    case 1:
                        {
                            AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition departmentOrWorkareaCondition = (AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition)this;
                            hash = 1;
                            // C# arithmetic is unchecked unless the build says otherwise, so a
                            // large payload hash wraps around rather than throwing.
                            hash = -1640531527 + (departmentOrWorkareaCondition.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 2:
                        {
                            AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition contractTypeOrContractTypeCategoryCondition = (AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition)this;
                            hash = 2;
                            // Tag 2: (2 << 6) + (2 >> 2) = 128 + 0 = 128, so the result is the
                            // constant plus payloadHash plus 128.
                            hash = -1640531527 + (contractTypeOrContractTypeCategoryCondition.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 3:
                        {
                            AbsentApprovalConfigNodeDetails.StaticApproval staticApproval = (AbsentApprovalConfigNodeDetails.StaticApproval)this;
                            hash = 3;
                            // Tag 3: (3 << 6) + (3 >> 2) = 192 + 0 = 192 is added to the payload
                            // hash and the constant.
                            hash = -1640531527 + (staticApproval.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 4:
                        {
                            AbsentApprovalConfigNodeDetails.ProductionRoleApproval productionRoleApproval = (AbsentApprovalConfigNodeDetails.ProductionRoleApproval)this;
                            hash = 4;
                            // Tag 4: (4 << 6) + (4 >> 2) = 256 + 1 = 257, the first tag where the
                            // right shift adds anything.
                            hash = -1640531527 + (productionRoleApproval.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 5:
                        {
                            AbsentApprovalConfigNodeDetails.NotifyUsers notifyUsers = (AbsentApprovalConfigNodeDetails.NotifyUsers)this;
                            hash = 5;
                            // Tag 5: (5 << 6) + (5 >> 2) = 320 + 1 = 321 is added to the payload
                            // hash and the constant.
                            hash = -1640531527 + (notifyUsers.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    default:
                        // Trigger has no payload, so its hash is just its tag, 0.
                        return _tag;
                }
            }

            return 0;
        }
        /// <summary>
        /// Sealed so subclasses cannot change hashing. It delegates to the comparer overload with
        /// the F# generic equality comparer, so payloads are hashed structurally.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Structural equality: values of different cases are never equal. With equal tags, each
        /// payload case compares its item using the given comparer.
        /// </summary>
        public bool Equals(AbsentApprovalConfigNodeDetails obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int thisTag = _tag;
                    int otherTag = obj._tag;
                    if (thisTag != otherTag)
                    {
                        return false;
                    }

                    // No switch case handles tag 0. Two Triggers skip the switch and reach the
                    // final return true.
                    switch (Tag)
                    {
                        case 1:
                            {
                                AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition left = (AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition)this;
                                AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition right = (AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition)obj;
                                // The caller's comparer goes to the payload, mirroring
                                // CompareTo(object, IComparer).
                                return left.item.Equals(right.item, comp);
                            }
                        case 2:
                            {
                                AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition left = (AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition)this;
                                AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition right = (AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition)obj;
                                return left.item.Equals(right.item, comp);
                            }
                        case 3:
                            {
                                AbsentApprovalConfigNodeDetails.StaticApproval left = (AbsentApprovalConfigNodeDetails.StaticApproval)this;
                                AbsentApprovalConfigNodeDetails.StaticApproval right = (AbsentApprovalConfigNodeDetails.StaticApproval)obj;
                                return left.item.Equals(right.item, comp);
                            }
                        case 4:
                            {
                                AbsentApprovalConfigNodeDetails.ProductionRoleApproval left = (AbsentApprovalConfigNodeDetails.ProductionRoleApproval)this;
                                AbsentApprovalConfigNodeDetails.ProductionRoleApproval right = (AbsentApprovalConfigNodeDetails.ProductionRoleApproval)obj;
                                return left.item.Equals(right.item, comp);
                            }
                        case 5:
                            {
                                AbsentApprovalConfigNodeDetails.NotifyUsers left = (AbsentApprovalConfigNodeDetails.NotifyUsers)this;
                                AbsentApprovalConfigNodeDetails.NotifyUsers right = (AbsentApprovalConfigNodeDetails.NotifyUsers)obj;
                                return left.item.Equals(right.item, comp);
                            }
                    }
                }
                else
                {
                    // A non-null value never equals null.
                    return false;
                }
            }
            else if (obj != null)
            {
                return false;
            }

            // Reached when both values are Trigger, the only case without a payload.
            return true;
        }
        /// <summary>
        /// Uses as rather than a cast, so null or an object of another type gives false instead of
        /// throwing, unlike CompareTo(object).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as Config.AbsentApprovalConfigNodeDetails;
            if (other != null)
            {
                return Equals(other, comp);
            }

            return false;
        }
        /// <summary>
        /// IEquatable version. It uses the same tag-then-payload logic as Equals(obj, comp), but
        /// each payload uses its own Equals with no comparer passed.
        /// </summary>
        public bool Equals(AbsentApprovalConfigNodeDetails obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int thisTag = _tag;
                    int otherTag = obj._tag;
                    if (thisTag != otherTag)
                    {
                        return false;
                    }

                    switch (Tag)
                    {
                        case 1:
                            {
                                AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition left = (AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition)this;
                                AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition right = (AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition)obj;
                                // The payload's own Equals decides, so whatever equality its type
                                // defines applies unchanged.
                                return left.item.Equals(right.item);
                            }
                        case 2:
                            {
                                AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition left = (AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition)this;
                                AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition right = (AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition)obj;
                                return left.item.Equals(right.item);
                            }
                        case 3:
                            {
                                AbsentApprovalConfigNodeDetails.StaticApproval left = (AbsentApprovalConfigNodeDetails.StaticApproval)this;
                                AbsentApprovalConfigNodeDetails.StaticApproval right = (AbsentApprovalConfigNodeDetails.StaticApproval)obj;
                                return left.item.Equals(right.item);
                            }
                        case 4:
                            {
                                AbsentApprovalConfigNodeDetails.ProductionRoleApproval left = (AbsentApprovalConfigNodeDetails.ProductionRoleApproval)this;
                                AbsentApprovalConfigNodeDetails.ProductionRoleApproval right = (AbsentApprovalConfigNodeDetails.ProductionRoleApproval)obj;
                                return left.item.Equals(right.item);
                            }
                        case 5:
                            {
                                AbsentApprovalConfigNodeDetails.NotifyUsers left = (AbsentApprovalConfigNodeDetails.NotifyUsers)this;
                                AbsentApprovalConfigNodeDetails.NotifyUsers right = (AbsentApprovalConfigNodeDetails.NotifyUsers)obj;
                                return left.item.Equals(right.item);
                            }
                    }
                }
                else
                {
                    // As in the comparer overload, a non-null value is unequal to null.
                    return false;
                }
            }
            else if (obj != null)
            {
                return false;
            }

            // Two Triggers land here after falling through the switch.
            return true;
        }
        /// <summary>
        /// Sealed, like GetHashCode, so both stay consistent across all subclasses. Null and
        /// objects of other types compare unequal.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var other = obj as Config.AbsentApprovalConfigNodeDetails;
            if (other != null)
            {
                return Equals(other);
            }

            return false;
        }

        /// <summary>
        /// Case 1 subclass. It stores a Jalbeno.Absences.Config.DepartmentOrWorkareaCondition and
        /// fixes the tag to 1; the debugger shows it through DepartmentOrWorkareaConditionView
        /// because the item field is hidden.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(DepartmentOrWorkareaConditionView))]
        public class DepartmentOrWorkareaCondition : AbsentApprovalConfigNodeDetails
        {
            /// <summary>
            /// Set once in the constructor. The base class's equality, hash and compare code reads
            /// it directly after casting.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Jalbeno.Absences.Config.DepartmentOrWorkareaCondition item;
            /// <summary>
            /// The constructor is internal, so outside code goes through
            /// NewDepartmentOrWorkareaCondition. The base(1) call must agree with the tag the base
            /// class checks before casting to this type.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsentApprovalConfigNodeDetails))]
            [DebuggerNonUserCode]
            internal DepartmentOrWorkareaCondition(Jalbeno.Absences.Config.DepartmentOrWorkareaCondition item)
                : base(1)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 1, 0 maps this property to field 0 of union case 1 for F# reflection.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Jalbeno.Absences.Config.DepartmentOrWorkareaCondition Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case 2 subclass, built the same way with tag 2. Its payload type again shares the case
        /// name and is written with its namespace.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ContractTypeOrContractTypeCategoryConditionView))]
        public class ContractTypeOrContractTypeCategoryCondition : AbsentApprovalConfigNodeDetails
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Jalbeno.Absences.Config.ContractTypeOrContractTypeCategoryCondition item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsentApprovalConfigNodeDetails))]
            [DebuggerNonUserCode]
            internal ContractTypeOrContractTypeCategoryCondition(Jalbeno.Absences.Config.ContractTypeOrContractTypeCategoryCondition item)
                : base(2)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 2, 0 maps this property to the single field of union case 2.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public Jalbeno.Absences.Config.ContractTypeOrContractTypeCategoryCondition Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case 3 subclass. It holds a StaticApprovalStep and carries tag 3.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(StaticApprovalView))]
        public class StaticApproval : AbsentApprovalConfigNodeDetails
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly StaticApprovalStep item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsentApprovalConfigNodeDetails))]
            [DebuggerNonUserCode]
            internal StaticApproval(StaticApprovalStep item)
                : base(3)
            {
                this.item = item;
            }

            /// <summary>
            /// Field index 0 of case 3; each payload case here has exactly one field.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public StaticApprovalStep Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case 4 subclass. It holds a ProductionRoleApprovalStep and carries tag 4.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ProductionRoleApprovalView))]
        public class ProductionRoleApproval : AbsentApprovalConfigNodeDetails
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ProductionRoleApprovalStep item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsentApprovalConfigNodeDetails))]
            [DebuggerNonUserCode]
            internal ProductionRoleApproval(ProductionRoleApprovalStep item)
                : base(4)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            [DebuggerNonUserCode]
            public ProductionRoleApprovalStep Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case 5 subclass. It holds a NotifyUsersStep and carries tag 5.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(NotifyUsersView))]
        public class NotifyUsers : AbsentApprovalConfigNodeDetails
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly NotifyUsersStep item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsentApprovalConfigNodeDetails))]
            [DebuggerNonUserCode]
            internal NotifyUsers(NotifyUsersStep item)
                : base(5)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 5, 0 maps this property to the single field of union case 5.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            [DebuggerNonUserCode]
            public NotifyUsersStep Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for case 1. The debugger builds it from the case instance and displays
        /// Item in place of the hidden item field.
        /// </summary>
        [SpecialName]
        internal class DepartmentOrWorkareaConditionView
        {
            /// <summary>
            /// Hidden so that the debugger lists only Item for this case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsentApprovalConfigNodeDetails))]
            [DebuggerNonUserCode]
            public DepartmentOrWorkareaConditionView(AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Returns the wrapped case's item field, the same value the case's public Item
            /// property gives.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Jalbeno.Absences.Config.DepartmentOrWorkareaCondition Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger proxy for case 2, built the same way as the case 1 proxy.
        /// </summary>
        [SpecialName]
        internal class ContractTypeOrContractTypeCategoryConditionView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsentApprovalConfigNodeDetails))]
            [DebuggerNonUserCode]
            public ContractTypeOrContractTypeCategoryConditionView(AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Exposes the case 2 payload under the F# field mapping of case 2, field 0.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public Jalbeno.Absences.Config.ContractTypeOrContractTypeCategoryCondition Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger proxy for case 3, showing the StaticApprovalStep payload.
        /// </summary>
        [SpecialName]
        internal class StaticApprovalView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AbsentApprovalConfigNodeDetails.StaticApproval _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsentApprovalConfigNodeDetails))]
            [DebuggerNonUserCode]
            public StaticApprovalView(AbsentApprovalConfigNodeDetails.StaticApproval obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Mapped to case 3, field 0, matching the mapping on StaticApproval.Item.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public StaticApprovalStep Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger proxy for case 4, showing the ProductionRoleApprovalStep payload.
        /// </summary>
        [SpecialName]
        internal class ProductionRoleApprovalView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AbsentApprovalConfigNodeDetails.ProductionRoleApproval _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsentApprovalConfigNodeDetails))]
            [DebuggerNonUserCode]
            public ProductionRoleApprovalView(AbsentApprovalConfigNodeDetails.ProductionRoleApproval obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Mapped to case 4, field 0, matching the mapping on ProductionRoleApproval.Item.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            [DebuggerNonUserCode]
            public ProductionRoleApprovalStep Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger proxy for case 5, showing the NotifyUsersStep payload.
        /// </summary>
        [SpecialName]
        internal class NotifyUsersView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AbsentApprovalConfigNodeDetails.NotifyUsers _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsentApprovalConfigNodeDetails))]
            [DebuggerNonUserCode]
            public NotifyUsersView(AbsentApprovalConfigNodeDetails.NotifyUsers obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            [DebuggerNonUserCode]
            public NotifyUsersStep Item
            {
                [DebuggerNonUserCode]
                get
                {
                    // Returns the NotifyUsersStep held by the wrapped NotifyUsers case.
                    return _obj.item;
                }
            }
        }
    }
}
