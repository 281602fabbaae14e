/*
 * Wraps plain int ids in four distinct immutable types (ContractId, RoleId, RoleTypeId and
 * OutboxId), so a contract id cannot be passed where a role id is expected. Each type is a
 * single-case F# union holding one int in a readonly field. Code outside this assembly builds them
 * through the static New… factories or helpers such as FromRole and FromRawValue, and reads the
 * number back through Item, Val, Value or ToRawValue. Equality, hashing and ordering use only the
 * wrapped int. Two instances holding the same number are therefore equal, hash alike and compare
 * as 0, which lets them serve as dictionary keys and sort by number.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Jalbeno.Data.Models;
namespace Absents;
/// <summary>
/// Contract id wrapper. The F# attributes mark it as a union with exactly one case, and the
/// interfaces let F# structural equality and comparison, as well as ordinary .NET collections,
/// treat it by value.
/// </summary>
[Serializable]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
[global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public sealed class ContractId : global::System.IEquatable<ContractId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<ContractId>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// The only state an instance carries. It is set once in the constructor and read by every
    /// equality, hash, comparison and accessor member below.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int item;
    /// <summary>
    /// Always 0, because the union has a single case. Code that switches on Tag will only ever see
    /// this one value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
        return 0;
    }
 }
    /// <summary>
    /// Feeds the DebuggerDisplay attribute on the class. It formats the instance with F# structured
    /// printing, using a shorter width-limited format than ToString.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal object __DebugDisplay()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ContractId, global::System.String>, Unit, string, string, string>(("%+0.8A"))).Invoke(this);
}
    /// <summary>
    /// Uses F# %+A structured formatting, so the text shows the case name together with the wrapped
    /// number rather than the bare int.
    /// </summary>
    public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ContractId, global::System.String>, global::Microsoft.FSharp.Core.Unit, string, global::System.String, ContractId>(("%+A"))).Invoke(this);
}
    /// <summary>
    /// Orders by the wrapped int, and a null argument sorts before any instance. For example, an
    /// instance holding 3 compared with one holding 7 returns -1, with 7 it returns 0, and compared
    /// with null it returns 1.
    /// </summary>
    public int CompareTo(ContractId obj)
    {
        // The == here is reference equality, because no operator is defined on the type. The same
        // instance therefore short-circuits to 0 before any field is read.
        if (this == obj)
        {
            return 0;
        }
        else
        {
            if (this == null)
            {
                return -1;
            }
            else
            {
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    // Explicit greater-than and less-than tests give -1, 0 or 1 without
                    // subtracting. This stays correct at the extremes: int.MinValue against 1
                    // yields -1, where a subtraction would overflow and flip the sign.
                    int leftItem = this.item;
                    int rightItem = obj.item;
                    return (leftItem > rightItem) ? 1 : ((leftItem < rightItem) ? -1 : 0);
                }
            }
        }
    }

    /// <summary>
    /// A direct cast, so passing an object of another type throws InvalidCastException. A null
    /// argument casts to null and then compares as 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((ContractId)obj);
    }

    /// <summary>
    /// The comparer argument is never consulted, and the result matches the typed CompareTo.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        // The cast runs before the null checks. A null obj casts through to null and is handled
        // below, but an object of the wrong type throws at this point.
        var other = (ContractId)obj;
        if (object.ReferenceEquals(this, obj))
        {
            return 0;
        }
        else
        {
            if (this == null)
            {
                return -1;
            }
            else
            {
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    int leftItem = this.item;
                    int rightItem = other.item;
                    return (leftItem > rightItem) ? 1 : ((leftItem < rightItem) ? -1 : 0);
                }
            }
        }
    }

    /// <summary>
    /// The hash depends only on item, so any two instances that Equals calls equal also share a
    /// hash. The comparer argument is ignored.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        int result;
        if (this == null)
        {
            result = 0;
        }
        else
        {
            int hash = 0;
            // With hash fixed at 0 the shift terms add nothing, so the hash is item minus
            // 1640531527. For example, item 5 gives -1640531522. Equal items always hash equal,
            // which matches Equals.
            hash = -1640531527 + (this.item + ((hash << 6) + (hash >> 2)));
            result = hash;
        }
        return result;
    }

    /// <summary>
    /// Routes through the comparer overload with the F# generic equality comparer, so .NET
    /// collections and F# structural hashing agree on the value.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Value equality on the wrapped int. The comparer is not used, and a null obj gives false.
    /// </summary>
    public bool Equals(ContractId obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return obj == null;
        }
        if (obj == null)
        {
            return false;
        }
        return this.item == obj.item;
    }

    /// <summary>
    /// An object of another type, or null, gives false through the as-cast instead of throwing,
    /// unlike CompareTo(object).
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        var other = obj as ContractId;
        return (other != null) && this.Equals(other, comp);
    }

    /// <summary>
    /// Two distinct instances that both hold 12 are equal here. The reference check only skips the
    /// field comparison when the very same instance is passed.
    /// </summary>
    public bool Equals(ContractId obj)
    {
        bool result;
        if (this == obj)
        {
            result = true;
        }
        else
        {
            if (this == null)
            {
                result = (obj == null);
            }
            else
            {
                if (obj == null)
                {
                    result = false;
                }
                else
                {
                    result = (this.item == obj.item);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Any non-ContractId argument, including a RoleId that holds the same number, compares
    /// unequal. That keeps the id kinds distinct even inside mixed collections.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        var other = obj as ContractId;
        return (other != null) && this.Equals(other);
    }

    /// <summary>
    /// Public read of the wrapped number. Field index 0 in the mapping attribute is how F# code
    /// sees it as the case's first field.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Item
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
        return this.item;
    }
}
    /// <summary>
    /// The public way to build a ContractId from outside the assembly, because the constructor is
    /// internal. Any int, including 0 and negatives, is accepted unchanged.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    public static ContractId NewContractId(int item)
    {
        return new ContractId(item);
}
    /// <summary>
    /// The DynamicDependency attribute tells the .NET trimmer to keep this type's fields and
    /// properties. Reflection-based formatting such as %A can then still find item and Item after
    /// trimming.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.ContractId))]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ContractId(int item) {
        this.item = item;
}
}
/// <summary>
/// Role id wrapper. It has the same value semantics as ContractId, and RequireQualifiedAccess makes
/// F# callers write RoleId.RoleId for the case. It adds FromRole, Value and Val for converting to
/// and from the data model.
/// </summary>
[Serializable]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
[global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
[global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public sealed class RoleId : global::System.IEquatable<RoleId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<RoleId>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int item;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
        return 0;
    }
 }
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal object __DebugDisplay()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<RoleId, global::System.String>, Unit, string, string, string>(("%+0.8A"))).Invoke(this);
}
    public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<RoleId, global::System.String>, global::Microsoft.FSharp.Core.Unit, string, global::System.String, RoleId>(("%+A"))).Invoke(this);
}
    /// <summary>
    /// Sorts by the wrapped int with null first. Two roles holding 2 and 9 compare as -1.
    /// </summary>
    public int CompareTo(RoleId obj)
    {
        if (this == obj)
        {
            return 0;
        }
        else
        {
            if (this == null)
            {
                return -1;
            }
            else
            {
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    int leftItem = this.item;
                    int rightItem = obj.item;
                    return (leftItem > rightItem) ? 1 : ((leftItem < rightItem) ? -1 : 0);
                }
            }
        }
    }

    public int CompareTo(object obj)
    {
        // Throws InvalidCastException for an object that is not a RoleId, such as a ContractId
        // holding the same number.
        return this.CompareTo((RoleId)obj);
    }

    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        // The comparer is not used. A null obj casts to null and ends up returning 1.
        var other = (RoleId)obj;
        if (object.ReferenceEquals(this, obj))
        {
            return 0;
        }
        else
        {
            if (this == null)
            {
                return -1;
            }
            else
            {
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    int leftItem = this.item;
                    int rightItem = other.item;
                    return (leftItem > rightItem) ? 1 : ((leftItem < rightItem) ? -1 : 0);
                }
            }
        }
    }

    /// <summary>
    /// The same scheme as ContractId: the hash is item minus 1640531527, wrapping under default
    /// unchecked int arithmetic. For example, item -1000000000 gives -2640531527, which wraps to
    /// 1654435769.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        int result;
        if (this == null)
        {
            result = 0;
        }
        else
        {
            int hash = 0;
            hash = -1640531527 + (this.item + ((hash << 6) + (hash >> 2)));
            result = hash;
        }
        return result;
    }

    public sealed override int GetHashCode()
    {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal exactly when both wrapped ints match. The comparer is ignored.
    /// </summary>
    public bool Equals(RoleId obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return obj == null;
        }
        if (obj == null)
        {
            return false;
        }
        return this.item == obj.item;
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        // A null or a different type yields false rather than an exception.
        var other = obj as RoleId;
        return (other != null) && this.Equals(other, comp);
    }

    /// <summary>
    /// Distinct instances holding the same number are equal, so deduplicating a list of RoleIds by
    /// Equals collapses them.
    /// </summary>
    public bool Equals(RoleId obj)
    {
        bool result;
        if (this == obj)
        {
            result = true;
        }
        else
        {
            if (this == null)
            {
                result = (obj == null);
            }
            else
            {
                if (obj == null)
                {
                    result = false;
                }
                else
                {
                    result = (this.item == obj.item);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Only another RoleId can be equal, so a ContractId or RoleTypeId with the same int never
    /// matches.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        var other = obj as RoleId;
        return (other != null) && this.Equals(other);
    }

    /// <summary>
    /// Builds the id from the model's RoleId property through NewRoleId. A null role throws
    /// NullReferenceException on the property read.
    /// </summary>
    public static global::Absents.RoleId FromRole(global::Jalbeno.Data.Models.Role role)
    {
        return RoleId.NewRoleId(role.RoleId);
    }

    /// <summary>
    /// A static form of Val, usable as a function value in mapping calls. A null roleId throws
    /// NullReferenceException.
    /// </summary>
    public static int Value(global::Absents.RoleId roleId)
    {
        return roleId.Val;
    }

    /// <summary>
    /// Returns the same field as Item. Val and Item are interchangeable.
    /// </summary>
    public int Val => this.item;

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Item
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
        return this.item;
    }
}
    /// <summary>
    /// Public factory, because the constructor is internal. FromRole also creates instances through
    /// this method.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    public static RoleId NewRoleId(int item)
    {
        return new RoleId(item);
}
    /// <summary>
    /// Keeps the fields and properties of RoleId when the assembly is trimmed, so reflective
    /// printing still works.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.RoleId))]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal RoleId(int item) {
        this.item = item;
}
}
/// <summary>
/// Role type id wrapper with the same int-based equality, hashing and ordering. It offers Value and
/// Val but has no model conversion like FromRole.
/// </summary>
[Serializable]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
[global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
[global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public sealed class RoleTypeId : global::System.IEquatable<RoleTypeId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<RoleTypeId>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int item;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
        return 0;
    }
 }
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal object __DebugDisplay()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<RoleTypeId, global::System.String>, Unit, string, string, string>(("%+0.8A"))).Invoke(this);
}
    public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<RoleTypeId, global::System.String>, global::Microsoft.FSharp.Core.Unit, string, global::System.String, RoleTypeId>(("%+A"))).Invoke(this);
}
    /// <summary>
    /// Sorts by the wrapped int, with null before any instance and the same instance returning 0 at
    /// once.
    /// </summary>
    public int CompareTo(RoleTypeId obj)
    {
        if (this == obj)
        {
            return 0;
        }
        else
        {
            if (this == null)
            {
                return -1;
            }
            else
            {
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    int leftItem = this.item;
                    int rightItem = obj.item;
                    return (leftItem > rightItem) ? 1 : ((leftItem < rightItem) ? -1 : 0);
                }
            }
        }
    }

    public int CompareTo(object obj)
    {
        return this.CompareTo((RoleTypeId)obj);
    }

    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        // A wrong-type argument throws InvalidCastException at this cast, and the comparer is
        // ignored.
        var other = (RoleTypeId)obj;
        if (object.ReferenceEquals(this, obj))
        {
            return 0;
        }
        else
        {
            if (this == null)
            {
                return -1;
            }
            else
            {
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    int leftItem = this.item;
                    int rightItem = other.item;
                    return (leftItem > rightItem) ? 1 : ((leftItem < rightItem) ? -1 : 0);
                }
            }
        }
    }

    /// <summary>
    /// The hash is item minus 1640531527. For example, item 0 gives -1640531527, which lines up
    /// with Equals because equal items always give equal hashes.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        int result;
        if (this == null)
        {
            result = 0;
        }
        else
        {
            int hash = 0;
            hash = -1640531527 + (this.item + ((hash << 6) + (hash >> 2)));
            result = hash;
        }
        return result;
    }

    public sealed override int GetHashCode()
    {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares only the wrapped ints and ignores the comparer.
    /// </summary>
    public bool Equals(RoleTypeId obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return obj == null;
        }
        if (obj == null)
        {
            return false;
        }
        return this.item == obj.item;
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        var other = obj as RoleTypeId;
        return (other != null) && this.Equals(other, comp);
    }

    /// <summary>
    /// Distinct instances holding the same int count as equal.
    /// </summary>
    public bool Equals(RoleTypeId obj)
    {
        bool result;
        if (this == obj)
        {
            result = true;
        }
        else
        {
            if (this == null)
            {
                result = (obj == null);
            }
            else
            {
                if (obj == null)
                {
                    result = false;
                }
                else
                {
                    result = (this.item == obj.item);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Only another RoleTypeId can match. A RoleId holding the same number is unequal.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        var other = obj as RoleTypeId;
        return (other != null) && this.Equals(other);
    }

    /// <summary>
    /// Static accessor that forwards to Val. A null argument throws NullReferenceException.
    /// </summary>
    public static int Value(global::Absents.RoleTypeId roleId)
    {
        return roleId.Val;
    }

    /// <summary>
    /// A property here, the same as on RoleId, and it returns the same field as Item.
    /// </summary>
    public int Val => this.item;

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Item
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
        return this.item;
    }
}
    /// <summary>
    /// Public factory for RoleTypeId, because the constructor is internal.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    public static RoleTypeId NewRoleTypeId(int item)
    {
        return new RoleTypeId(item);
}
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.RoleTypeId))]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal RoleTypeId(int item) {
        this.item = item;
}
}
/// <summary>
/// Outbox id wrapper with the same int-based value semantics. Unlike RoleId and RoleTypeId it is
/// not marked RequireQualifiedAccess, and it exposes Val as a method plus a raw-value pair for
/// storage round-trips.
/// </summary>
[Serializable]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
[global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public sealed class OutboxId : global::System.IEquatable<OutboxId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<OutboxId>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int item;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
        return 0;
    }
 }
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal object __DebugDisplay()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<OutboxId, global::System.String>, Unit, string, string, string>(("%+0.8A"))).Invoke(this);
}
    public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<OutboxId, global::System.String>, global::Microsoft.FSharp.Core.Unit, string, global::System.String, OutboxId>(("%+A"))).Invoke(this);
}
    /// <summary>
    /// Sorts by the wrapped int. An outbox holding 10 against one holding 4 returns 1, and against
    /// null returns 1.
    /// </summary>
    public int CompareTo(OutboxId obj)
    {
        if (this == obj)
        {
            return 0;
        }
        else
        {
            if (this == null)
            {
                return -1;
            }
            else
            {
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    int leftItem = this.item;
                    int rightItem = obj.item;
                    return (leftItem > rightItem) ? 1 : ((leftItem < rightItem) ? -1 : 0);
                }
            }
        }
    }

    public int CompareTo(object obj)
    {
        return this.CompareTo((OutboxId)obj);
    }

    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        // The comparer is not used, and a non-OutboxId argument throws InvalidCastException here.
        var other = (OutboxId)obj;
        if (object.ReferenceEquals(this, obj))
        {
            return 0;
        }
        else
        {
            if (this == null)
            {
                return -1;
            }
            else
            {
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    int leftItem = this.item;
                    int rightItem = other.item;
                    return (leftItem > rightItem) ? 1 : ((leftItem < rightItem) ? -1 : 0);
                }
            }
        }
    }

    /// <summary>
    /// The hash is item minus 1640531527, so outbox 100 hashes to -1640531427. Equal ids always
    /// hash alike.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        int result;
        if (this == null)
        {
            result = 0;
        }
        else
        {
            int hash = 0;
            hash = -1640531527 + (this.item + ((hash << 6) + (hash >> 2)));
            result = hash;
        }
        return result;
    }

    public sealed override int GetHashCode()
    {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares the wrapped ints only, and null gives false.
    /// </summary>
    public bool Equals(OutboxId obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return obj == null;
        }
        if (obj == null)
        {
            return false;
        }
        return this.item == obj.item;
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        var other = obj as OutboxId;
        return (other != null) && this.Equals(other, comp);
    }

    /// <summary>
    /// Distinct instances holding the same number are equal.
    /// </summary>
    public bool Equals(OutboxId obj)
    {
        bool result;
        if (this == obj)
        {
            result = true;
        }
        else
        {
            if (this == null)
            {
                result = (obj == null);
            }
            else
            {
                if (obj == null)
                {
                    result = false;
                }
                else
                {
                    result = (this.item == obj.item);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Only another OutboxId can match. A null argument or any other type gives false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        var other = obj as OutboxId;
        return (other != null) && this.Equals(other);
    }

    /// <summary>
    /// A method rather than a property, unlike Val on RoleId and RoleTypeId, so callers must write
    /// Val() here.
    /// </summary>
    public int Val()
    {
        return this.item;
    }

    /// <summary>
    /// Reads the field directly rather than through Item. FromRawValue(42) followed by ToRawValue
    /// gives 42 back, and a null argument throws NullReferenceException.
    /// </summary>
    public static int ToRawValue(global::Absents.OutboxId outboxId)
    {
        return outboxId.item;
    }

    /// <summary>
    /// The inverse of ToRawValue. It accepts any int and wraps it through NewOutboxId without
    /// checks.
    /// </summary>
    public static global::Absents.OutboxId FromRawValue(int id)
    {
        return OutboxId.NewOutboxId(id);
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Item
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
        return this.item;
    }
}
    /// <summary>
    /// Public factory, because the constructor is internal. FromRawValue also builds instances
    /// through this method.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    public static OutboxId NewOutboxId(int item)
    {
        return new OutboxId(item);
}
    /// <summary>
    /// Keeps the fields and properties of OutboxId when the assembly is trimmed, so
    /// reflection-based formatting still finds them.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.OutboxId))]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal OutboxId(int item) {
        this.item = item;
}
}
