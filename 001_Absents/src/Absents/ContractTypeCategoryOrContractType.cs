/*
 * Represents a value that is either a contract type category identifier or a plain integer
 * contract type identifier, shaped as an F# union: an abstract base class with two nested case
 * classes, factory methods, and Is and Tag tests. Values are built only through
 * NewContractTypeCategoryId or NewContractTypeId, because the constructors are internal. Equality,
 * hashing and ordering all check the case first (tag 0 or 1) and then the held item. That makes
 * values compare by content, so they work as dictionary keys or sort keys. Nested debug view
 * classes make a debugger show the held item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Security.Claims;
using Giraffe;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Hosting;

namespace Absents {
    /// <summary>
    /// The SumType mapping lets F# code treat this class as a union with the two cases below. Each
    /// of the five equality and comparison interfaces is implemented by checking the case tag and
    /// then the item.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto,CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract class ContractTypeCategoryOrContractType : System.IEquatable<Absents.ContractTypeCategoryOrContractType>, System.Collections.IStructuralEquatable, System.IComparable<Absents.ContractTypeCategoryOrContractType>, System.IComparable, System.Collections.IStructuralComparable {
        /// <summary>
        /// Internal, so code outside the assembly cannot derive new cases. Tag, Equals and
        /// CompareTo treat anything that is not a ContractTypeId as a ContractTypeCategoryId.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Absents.ContractTypeCategoryOrContractType))]
        internal ContractTypeCategoryOrContractType() { }

        /// <summary>
        /// Case 0 factory: wraps the given category identifier in a new ContractTypeCategoryId
        /// object. Each call allocates a fresh instance, so two equal values are usually different
        /// references and must be compared with Equals, not ==.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        public static Absents.ContractTypeCategoryOrContractType NewContractTypeCategoryId(Absents.ContractTypeCategoryId item) { return new Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId(item); }

        /// <summary>
        /// True when this value was built by NewContractTypeCategoryId, which is the same as Tag
        /// being 0.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsContractTypeCategoryId {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this is Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId; }
        }

        /// <summary>
        /// Case 1 factory: wraps a plain int, accepting zero and negative values unchanged.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        public static Absents.ContractTypeCategoryOrContractType NewContractTypeId(int item) { return new Absents.ContractTypeCategoryOrContractType.ContractTypeId(item); }

        /// <summary>
        /// True exactly when Tag is 1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsContractTypeId {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this is Absents.ContractTypeCategoryOrContractType.ContractTypeId; }
        }

        /// <summary>
        /// Numeric case index matching the CompilationMapping numbers: 0 for
        /// ContractTypeCategoryId, 1 for ContractTypeId. Ordering uses the same numbers, so every
        /// category value sorts before every contract type value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag {
            [System.Diagnostics.DebuggerNonUserCode]
            get {
                return this is ContractTypeCategoryOrContractType.ContractTypeId ? 1 : 0;
            }
        }

        /// <summary>
        /// Backs the DebuggerDisplay attributes. It formats the value with the F# core library's
        /// structured %A printer, so a debugger shows the case name together with its item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay() {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Absents.ContractTypeCategoryOrContractType,System.String>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Absents.ContractTypeCategoryOrContractType,System.String>,Microsoft.FSharp.Core.Unit,System.String,System.String,System.String>("%+0.8A")).Invoke(this);
        }

        /// <summary>Prints the value using '%+A' format (see <see cref="T:Microsoft.FSharp.Core.ExtraTopLevelOperators" />)</summary>
        public override string ToString() { return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Absents.ContractTypeCategoryOrContractType, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Absents.ContractTypeCategoryOrContractType, string>, Microsoft.FSharp.Core.Unit, string, string, Absents.ContractTypeCategoryOrContractType>("%+A")).Invoke(this); }

        /// <summary>
        /// Orders by case first, then by item. Example: ContractTypeId 3 against ContractTypeId 7
        /// gives tags 1 and 1, so the items decide and the result is 0 - 1 = -1. A
        /// ContractTypeCategoryId against ContractTypeId 7 gives tags 0 and 1, so the result is 0 -
        /// 1 = -1 whatever the items are.
        /// </summary>
        public int CompareTo(Absents.ContractTypeCategoryOrContractType obj) {
            if (this != null) {
                if (obj != null) {
                    int thisTag = this is Absents.ContractTypeCategoryOrContractType.ContractTypeId ? 1 : 0;
                    int objTag = obj is Absents.ContractTypeCategoryOrContractType.ContractTypeId ? 1 : 0;
                    if (thisTag == objTag) {
                        if (this is Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) {
                            // Category items are compared through their own structural CompareTo
                            // with the F# generic comparer, so the result follows whatever
                            // ordering that item type defines.
                            return ((Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) this).item.CompareTo(((Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) obj).item, Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
                        }
                        else {
                            int thisItem = ((Absents.ContractTypeCategoryOrContractType.ContractTypeId) this).item;
                            int objItem = ((Absents.ContractTypeCategoryOrContractType.ContractTypeId) obj).item;
                            // Builds -1, 0 or 1 from two comparisons instead of subtracting the
                            // items, because a subtraction could overflow for ints far apart, such
                            // as int.MaxValue and -1.
                            return (thisItem > objItem ? 1 : 0) - (thisItem < objItem ? 1 : 0);
                        }
                    }
                    else {
                        // Tags are only 0 or 1, so this difference is -1 or 1 and cannot overflow.
                        return thisTag - objTag;
                    }
                }
                else {
                    // A null argument sorts before any value, so the result is 1.
                    return 1;
                }
            }
            else {
                if (obj != null) {
                    return -1;
                }
                else {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Non-generic IComparable entry point. A null argument casts to null and gets 1 from the
        /// typed overload, while an object of any other type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo((Absents.ContractTypeCategoryOrContractType) obj);
        }

        /// <summary>
        /// Structural comparison with a caller-supplied comparer. The comparer is passed only to
        /// the category item; ContractTypeId items are compared with int.CompareTo regardless of
        /// comp. Null handling and case order match the typed CompareTo, and an argument of another
        /// type throws on the cast.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            Absents.ContractTypeCategoryOrContractType other = (Absents.ContractTypeCategoryOrContractType) obj;
            if (this != null) {
                if (other != null) {
                    // int.CompareTo on the two tags gives a negative, zero or positive value, so
                    // the case order here matches the typed overload: category before contract
                    // type.
                    int tagCompare = (this is Absents.ContractTypeCategoryOrContractType.ContractTypeId ? 1 : 0).CompareTo(other is Absents.ContractTypeCategoryOrContractType.ContractTypeId ? 1 : 0);
                    if (tagCompare == 0) {
                        if (this is Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) {
                            return ((Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) this).item.CompareTo(((Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) other).item, comp);
                        }
                        else {
                            return ((Absents.ContractTypeCategoryOrContractType.ContractTypeId) this).item.CompareTo(((Absents.ContractTypeCategoryOrContractType.ContractTypeId) other).item);
                        }
                    }
                    else {
                        return tagCompare;
                    }
                }
                else {
                    return 1;
                }
            }
            else {
                if (other != null) {
                    return -1;
                }
                else {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Hashes the case tag and the item together, so equal values hash equally under the same
        /// comparer. The accumulator starts at the tag and is mixed once with the item. Example:
        /// ContractTypeId 5 starts with acc = 1, the shift terms give (1 &lt;&lt; 6) + (1 &gt;&gt;
        /// 2) = 64, and the result is -1640531527 + (5 + 64) = -1640531458.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this != null) {
                int hashAccumulator;
                if (this is Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) {
                    Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId category = (Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) this;
                    // Starting at 0 makes both shift terms vanish, so the hash is the constant
                    // plus the item's own hash under comp.
                    hashAccumulator = 0;
                    hashAccumulator = ((-1640531527) + (category.item.GetHashCode(comp) + ((hashAccumulator << 6) + (hashAccumulator >> 2))));
                    return hashAccumulator;
                }
                else {
                    Absents.ContractTypeCategoryOrContractType.ContractTypeId contractType = (Absents.ContractTypeCategoryOrContractType.ContractTypeId) this;
                    hashAccumulator = 1;
                    // Starting at 1 instead of 0 adds 64 to the sum. A ContractTypeId n and a
                    // category whose item hash is h collide only when h equals n + 64, not
                    // whenever they are equal.
                    hashAccumulator = ((-1640531527) + (contractType.item + ((hashAccumulator << 6) + (hashAccumulator >> 2))));
                    return hashAccumulator;
                }
            }
            else {
                // A null reference hashes to 0.
                return 0;
            }
        }

        /// <summary>
        /// Sealed, so the case classes cannot override hashing. It passes the F# generic equality
        /// comparer to the comparer-taking overload.
        /// </summary>
        public sealed override int GetHashCode() {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equality under a caller-supplied comparer: the cases must match, and then the items. The
        /// comparer is passed to the category item's Equals, but a ContractTypeId item is compared
        /// with plain ==. A null argument is unequal to any non-null value.
        /// </summary>
        public bool Equals(Absents.ContractTypeCategoryOrContractType obj, System.Collections.IEqualityComparer comp) {
            if (this != null) {
                if (obj != null) {
                    // The tag difference is zero only when both values are the same case; a
                    // mismatch returns false without looking at the items.
                    int tagCompare = (this is Absents.ContractTypeCategoryOrContractType.ContractTypeId ? 1 : 0) - (obj is Absents.ContractTypeCategoryOrContractType.ContractTypeId ? 1 : 0);
                    if (tagCompare == 0) {
                        if (this is Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) {
                            return ((Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) this).item.Equals(((Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) obj).item, comp);
                        }
                        else {
                            return ((Absents.ContractTypeCategoryOrContractType.ContractTypeId) this).item == ((Absents.ContractTypeCategoryOrContractType.ContractTypeId) obj).item;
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
            else {
                return obj == null;
            }
        }

        /// <summary>
        /// Anything that is not this union type, null included, is unequal. This overload therefore
        /// never throws on an argument of another type, unlike CompareTo(object).
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if (obj is Absents.ContractTypeCategoryOrContractType other) {
                return this.Equals(other, comp);
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// IEquatable path used by generic collections. It has the same structure as the comparer
        /// overload, but the category item is compared with its own Equals and no comparer.
        /// </summary>
        public bool Equals(Absents.ContractTypeCategoryOrContractType obj) {
            if (this != null) {
                if (obj != null) {
                    int tagCompare = (this is Absents.ContractTypeCategoryOrContractType.ContractTypeId ? 1 : 0) - (obj is Absents.ContractTypeCategoryOrContractType.ContractTypeId ? 1 : 0);
                    if (tagCompare == 0) {
                        if (this is Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) {
                            return ((Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) this).item.Equals(((Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId) obj).item);
                        }
                        else {
                            return ((Absents.ContractTypeCategoryOrContractType.ContractTypeId) this).item == ((Absents.ContractTypeCategoryOrContractType.ContractTypeId) obj).item;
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
            else {
                return obj == null;
            }
        }

        /// <summary>
        /// Sealed override that routes object equality through the typed Equals; a null argument or
        /// one of another type returns false.
        /// </summary>
        public sealed override bool Equals(object obj) {
            if (obj is Absents.ContractTypeCategoryOrContractType other) {
                return this.Equals(other);
            }
            else {
                return false;
            }
        }
        
        /// <summary>
        /// Case 0 class that holds one category identifier. It adds no equality or ordering of its
        /// own; the base class reads its item field directly.
        /// </summary>
        [System.Serializable]
        [System.Diagnostics.DebuggerTypeProxy(typeof(Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryIdDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Runtime.CompilerServices.SpecialName]
        public class ContractTypeCategoryId : Absents.ContractTypeCategoryOrContractType {
            /// <summary>
            /// Assigned only in the constructor, so the reference used by Equals, GetHashCode and
            /// CompareTo does not change once the object exists.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Absents.ContractTypeCategoryId item;

            /// <summary>
            /// Internal, so code outside the assembly must go through NewContractTypeCategoryId.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(Absents.ContractTypeCategoryOrContractType))]
            internal ContractTypeCategoryId(Absents.ContractTypeCategoryId item) { this.item = item; }

            /// <summary>
            /// Public read access to the held item; the Field mapping marks it as field 0 of case 0
            /// for F#.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Absents.ContractTypeCategoryId Item {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this.item; }
            }
        }

        /// <summary>
        /// Debugger proxy named by DebuggerTypeProxy. When a ContractTypeCategoryId is expanded in
        /// a debugger, this view is shown instead, exposing Item in place of the hidden field.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ContractTypeCategoryIdDebugView {
            /// <summary>
            /// The case object being inspected, handed in by the debugger through the constructor.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(Absents.ContractTypeCategoryOrContractType))]
            public ContractTypeCategoryIdDebugView(Absents.ContractTypeCategoryOrContractType.ContractTypeCategoryId obj) { this._obj = obj; }

            /// <summary>
            /// Reads the hidden field of the inspected object so the debugger can show the category
            /// item.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Absents.ContractTypeCategoryId Item {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this._obj.item; }
            }
        }

        /// <summary>
        /// Case 1 class that holds a plain int contract type identifier. Like the other case, it
        /// relies on the base class for equality, hashing and ordering.
        /// </summary>
        [System.Serializable]
        [System.Diagnostics.DebuggerTypeProxy(typeof(Absents.ContractTypeCategoryOrContractType.ContractTypeIdDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Runtime.CompilerServices.SpecialName]
        public class ContractTypeId : Absents.ContractTypeCategoryOrContractType {
            /// <summary>
            /// Assigned only in the constructor, so the int used by Equals, GetHashCode and
            /// CompareTo stays fixed for the object's lifetime.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int item;

            /// <summary>
            /// Internal, so code outside the assembly must go through NewContractTypeId.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(Absents.ContractTypeCategoryOrContractType))]
            internal ContractTypeId(int item) { this.item = item; }

            /// <summary>
            /// The Field mapping 1, 0 marks this as field 0 of case 1, matching the value returned
            /// by Tag.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this.item; }
            }
        }

        /// <summary>
        /// Debugger proxy for ContractTypeId; it works the same way as the category view above.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ContractTypeIdDebugView {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Absents.ContractTypeCategoryOrContractType.ContractTypeId _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(Absents.ContractTypeCategoryOrContractType))]
            public ContractTypeIdDebugView(Absents.ContractTypeCategoryOrContractType.ContractTypeId obj) { this._obj = obj; }

            /// <summary>
            /// Reads the hidden field of the inspected object so the debugger shows the int.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this._obj.item; }
            }
        }
    }
}
