/*
 * Wraps an int key in a single-case union. NewPersonId and FromRawValue build equal values, and
 * Item, Val and ToRawValue all return the same number. Tag is always 0.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>A person, by the key of the Persons table. Compares, hashes and prints as its number.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class PersonId : IEquatable<PersonId>, IStructuralEquatable, IComparable<PersonId>, IComparable, IStructuralComparable
{
    internal readonly int item;

    internal PersonId(int item) => this.item = item;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PersonId NewPersonId(int item) => new(item);

    public static PersonId FromRawValue(int rawValue) => new(rawValue);

    public int ToRawValue() => item;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public int Item => item;

    public int Val => item;

    public int Tag => 0;

    public override string ToString() => "PersonId " + item;

    /// <summary>
    /// A null argument sorts first, because any id compares as greater than null.
    /// </summary>
    public int CompareTo(PersonId obj) => obj == null ? 1 : item.CompareTo(obj.item);
    /// <summary>
    /// A non-null argument that is not a PersonId fails the cast and throws.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((PersonId)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((PersonId)obj);
    /// <summary>
    /// The hash is the number itself, so equal ids hash alike whichever comparer is passed.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => item;
    public override int GetHashCode() => item;
    public bool Equals(PersonId obj) => obj != null && obj.item == item;
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as PersonId);
    public override bool Equals(object obj) => Equals(obj as PersonId);
}
