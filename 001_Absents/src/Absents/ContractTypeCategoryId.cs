/*
 * Wraps one short value as a sealed, immutable identifier whose equality, ordering and hash depend
 * on that value alone. Instances come from NewId or the internal constructor. The structural
 * overloads that take a comparer ignore it and reuse the plain versions, so every path compares
 * the same field.
 */
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>
/// Strongly-typed wrapper for a 16-bit integer identifier of a contract type category.
/// </summary>
[System.Serializable]
[Microsoft.FSharp.Core.RequireQualifiedAccess]
[System.Diagnostics.DebuggerDisplay("{ToString(),nq}")]
public sealed class ContractTypeCategoryId : System.IEquatable<ContractTypeCategoryId>, System.Collections.IStructuralEquatable, System.IComparable<ContractTypeCategoryId>, System.IComparable, System.Collections.IStructuralComparable {
    internal readonly short item;

    public static ContractTypeCategoryId NewId(short item) {
        return new ContractTypeCategoryId(item);
    }

    internal ContractTypeCategoryId(short item) {
        this.item = item;
    }

    public short Item {
        get { return item; }
    }

    /// <summary>
    /// Always 0, because the type has a single case.
    /// </summary>
    public int Tag {
        get { return 0; }
    }

    /// <summary>
    /// Builds an F# printf formatter with the %+A pattern and applies it to this instance.
    /// </summary>
    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ContractTypeCategoryId, string>>(
            new PrintfFormat<FSharpFunc<ContractTypeCategoryId, string>, Unit, string, string, ContractTypeCategoryId>("%+A")).Invoke(this);
    }

    public int CompareTo(ContractTypeCategoryId obj) {
        // A null argument counts as smaller, so any instance sorts after null.
        if (obj is null) {
            return 1;
        }
        // Yields -1, 0 or 1 without subtracting the values. For example, 3 against 7 gives 0 - 1 =
        // -1.
        return (item > obj.item ? 1 : 0) - (item < obj.item ? 1 : 0);
    }

    public int CompareTo(object obj) {
        // A non-null object of another type throws InvalidCastException, while null passes the
        // cast and yields 1.
        return CompareTo((ContractTypeCategoryId)obj);
    }

    public int CompareTo(object obj, System.Collections.IComparer comp) {
        return CompareTo((ContractTypeCategoryId)obj);
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp) {
        // Copies the value into both halves of an int and then adds a fixed offset. Item 5 gives 5
        // | 327680 = 327685, and item -1 gives 65535 | -65536 = -1.
        return -1640531527 + ((ushort)item | item << 16);
    }

    public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(ContractTypeCategoryId obj, System.Collections.IEqualityComparer comp) {
        if (obj is null) {
            return false;
        }
        return item == obj.item;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        ContractTypeCategoryId other = obj as ContractTypeCategoryId;
        if (other != null) {
            return Equals(other, comp);
        }
        return false;
    }

    public bool Equals(ContractTypeCategoryId obj) {
        if (obj is null) {
            return false;
        }
        return item == obj.item;
    }

    public sealed override bool Equals(object obj) {
        ContractTypeCategoryId other = obj as ContractTypeCategoryId;
        if (other != null) {
            return Equals(other);
        }
        return false;
    }
}
