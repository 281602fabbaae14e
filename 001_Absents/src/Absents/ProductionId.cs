/*
 * Wraps an int key in a single-case union, with the same shape as PersonId. Both NewProductionId
 * and FromRawValue construct values, and Item, Val and ToRawValue all give back the key. Equality,
 * ordering and hashing use only the number, so two instances holding the same key are
 * interchangeable.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>A production, by its key. Compares, hashes and prints as its number.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class ProductionId : IEquatable<ProductionId>, IStructuralEquatable, IComparable<ProductionId>, IComparable, IStructuralComparable
{
    internal readonly int item;

    internal ProductionId(int item) => this.item = item;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ProductionId NewProductionId(int item) => new(item);

    public static ProductionId FromRawValue(int rawValue) => new(rawValue);

    public int ToRawValue() => item;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public int Item => item;

    public int Val => item;

    public int Tag => 0;

    public override string ToString() => "ProductionId " + item;

    /// <summary>
    /// Null sorts before every id, because comparing against null gives 1.
    /// </summary>
    public int CompareTo(ProductionId obj) => obj == null ? 1 : item.CompareTo(obj.item);
    /// <summary>
    /// An object of another type throws on the cast instead of returning a result.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((ProductionId)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((ProductionId)obj);
    public int GetHashCode(IEqualityComparer comp) => item;
    public override int GetHashCode() => item;
    public bool Equals(ProductionId obj) => obj != null && obj.item == item;
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ProductionId);
    public override bool Equals(object obj) => Equals(obj as ProductionId);
}
