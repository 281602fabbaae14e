/*
 * Wraps one int key as an F# single-case union value. Each factory builds a new instance, so two
 * ids with the same number are separate objects that still count as equal: equality, hashing and
 * ordering all use only the wrapped int. ToString gives "ShiftTypeId 7" for 7.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>A shift type (the kind of absence asked for), by its key. Compares, hashes and prints as its number.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class ShiftTypeId : IEquatable<ShiftTypeId>, IStructuralEquatable, IComparable<ShiftTypeId>, IComparable, IStructuralComparable
{
    internal readonly int item;

    internal ShiftTypeId(int item) => this.item = item;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ShiftTypeId NewShiftTypeId(int item) => new(item);

    public static ShiftTypeId FromRawValue(int rawValue) => new(rawValue);

    public int ToRawValue() => item;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public int Item => item;

    public int Val => item;

    public int Tag => 0;

    public override string ToString() => "ShiftTypeId " + item;

    /// <summary>
    /// A null argument sorts before any id. Otherwise the numbers decide: 3 against 7 gives a
    /// negative result.
    /// </summary>
    public int CompareTo(ShiftTypeId obj) => obj == null ? 1 : item.CompareTo(obj.item);
    /// <summary>
    /// The cast throws for an object that is not a ShiftTypeId; a null passes through and yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((ShiftTypeId)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((ShiftTypeId)obj);
    public int GetHashCode(IEqualityComparer comp) => item;
    public override int GetHashCode() => item;
    /// <summary>
    /// Compares the numbers, never the references, so NewShiftTypeId(5) equals FromRawValue(5).
    /// </summary>
    public bool Equals(ShiftTypeId obj) => obj != null && obj.item == item;
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ShiftTypeId);
    public override bool Equals(object obj) => Equals(obj as ShiftTypeId);
}
