/*
 * Models a two-case choice between a contract type category, held as a short, and a single
 * contract type, held as an int. Instances come from the two static factories, since the case
 * constructors are internal. Printing, ordering, equality and hashing all look at the case tag
 * first and the number second, so the same number in different cases never matches.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences.Config;

/// <summary>A contract condition entry: a contract type category (by its short id) or a single contract type.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ContractTypeCategoryIdOrContractTypeId : IEquatable<ContractTypeCategoryIdOrContractTypeId>, IStructuralEquatable, IComparable<ContractTypeCategoryIdOrContractTypeId>, IComparable, IStructuralComparable
{
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ContractTypeCategoryIdOrContractTypeId NewContractTypeCategoryId(short item) => new ContractTypeCategoryId(item);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ContractTypeCategoryIdOrContractTypeId NewContractTypeId(int item) => new ContractTypeId(item);

    /// <summary>
    /// An instance that is not the ContractTypeId case reports tag 0.
    /// </summary>
    public int Tag => this is ContractTypeId ? 1 : 0;
    public bool IsContractTypeCategoryId => Tag == 0;
    public bool IsContractTypeId => Tag == 1;
    /// <summary>
    /// The category's short widens to int, so both cases share one numeric value for printing and
    /// ordering.
    /// </summary>
    private int Value => this is ContractTypeCategoryId c ? c.item : ((ContractTypeId)this).item;

    public sealed class ContractTypeCategoryId : ContractTypeCategoryIdOrContractTypeId
    {
        internal readonly short item;
        internal ContractTypeCategoryId(short item) => this.item = item;
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)] public short Item => item;
    }

    public sealed class ContractTypeId : ContractTypeCategoryIdOrContractTypeId
    {
        internal readonly int item;
        internal ContractTypeId(int item) => this.item = item;
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)] public int Item => item;
    }

    public override string ToString() => (Tag == 0 ? "ContractTypeCategoryId " : "ContractTypeId ") + Value;
    /// <summary>
    /// A null argument makes this instance sort after it (returns 1). Otherwise tags decide before
    /// values, so category 9 still precedes contract type 2, and only entries of the same case
    /// compare by number.
    /// </summary>
    public int CompareTo(ContractTypeCategoryIdOrContractTypeId obj) => obj == null ? 1 : Tag != obj.Tag ? Tag.CompareTo(obj.Tag) : Value.CompareTo(obj.Value);
    public int CompareTo(object obj) => CompareTo((ContractTypeCategoryIdOrContractTypeId)obj);
    /// <summary>
    /// The supplied comparer is ignored. Because the argument is cast, a non-null object of another
    /// type throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((ContractTypeCategoryIdOrContractTypeId)obj);
    /// <summary>
    /// Category 3 and contract type 3 are unequal because their tags differ.
    /// </summary>
    public bool Equals(ContractTypeCategoryIdOrContractTypeId obj) => obj != null && Tag == obj.Tag && Value == obj.Value;
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ContractTypeCategoryIdOrContractTypeId);
    public override bool Equals(object obj) => Equals(obj as ContractTypeCategoryIdOrContractTypeId);
    /// <summary>
    /// Hashing the tag together with the value keeps hashes consistent with Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => HashCode.Combine(Tag, Value);
    public override int GetHashCode() => HashCode.Combine(Tag, Value);
}
