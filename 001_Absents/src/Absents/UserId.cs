/*
 * Holds a user key in a single-case union shape. Two UserIds with the same number are equal, hash
 * to that number and sort by it. This is how HandleCommand matches approvers and stored approver
 * rows. The text form is "UserId 42".
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>A user, by the key of the Users table. Compares, hashes and prints as its number.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class UserId : IEquatable<UserId>, IStructuralEquatable, IComparable<UserId>, IComparable, IStructuralComparable
{
    internal readonly int item;

    internal UserId(int item) => this.item = item;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static UserId NewUserId(int item) => new(item);

    public static UserId FromRawValue(int rawValue) => new(rawValue);

    public int ToRawValue() => item;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public int Item => item;

    public int Val => item;

    public int Tag => 0;

    public override string ToString() => "UserId " + item;

    /// <summary>
    /// Null sorts first (answers 1). Otherwise int order applies: UserId 2 before UserId 10.
    /// </summary>
    public int CompareTo(UserId obj) => obj == null ? 1 : item.CompareTo(obj.item);
    public int CompareTo(object obj) => CompareTo((UserId)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((UserId)obj);
    public int GetHashCode(IEqualityComparer comp) => item;
    public override int GetHashCode() => item;
    /// <summary>
    /// Value equality on the number; null or another type is never equal.
    /// </summary>
    public bool Equals(UserId obj) => obj != null && obj.item == item;
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as UserId);
    public override bool Equals(object obj) => Equals(obj as UserId);
}
