/*
 * Adds comparer-taking ordering, equality and hashing to the two condition records. Each one
 * delegates to the record's value list with the comparer it is given. Comparing, equality and
 * hashing all read the same field, so conditions that are equal also hash alike.
 */
using System.Collections;
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences.Config
{
    // Structural ordering, equality and hashing of the condition records, as the node details union compares its items.
    public sealed partial record DepartmentOrWorkareaCondition
    {
        /// <summary>
        /// A null condition sorts first. Otherwise the department-or-workarea lists are compared
        /// element by element with the supplied comparer.
        /// </summary>
        public int CompareTo(DepartmentOrWorkareaCondition obj, IComparer comp) => obj == null ? 1 : ((IStructuralComparable)departmentOrWorkareaValues).CompareTo(obj.departmentOrWorkareaValues, comp);
        public bool Equals(DepartmentOrWorkareaCondition obj, IEqualityComparer comp) => obj != null && ((IStructuralEquatable)departmentOrWorkareaValues).Equals(obj.departmentOrWorkareaValues, comp);
        /// <summary>
        /// Hashes the same list that Equals compares, which keeps equal conditions in the same hash
        /// bucket.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)departmentOrWorkareaValues).GetHashCode(comp);
    }

    public sealed partial record ContractTypeOrContractTypeCategoryCondition
    {
        /// <summary>
        /// A null condition sorts first. Otherwise the contract-type-or-category lists decide the
        /// order.
        /// </summary>
        public int CompareTo(ContractTypeOrContractTypeCategoryCondition obj, IComparer comp) => obj == null ? 1 : ((IStructuralComparable)contractTypeOrCategoryValues).CompareTo(obj.contractTypeOrCategoryValues, comp);
        public bool Equals(ContractTypeOrContractTypeCategoryCondition obj, IEqualityComparer comp) => obj != null && ((IStructuralEquatable)contractTypeOrCategoryValues).Equals(obj.contractTypeOrCategoryValues, comp);
        /// <summary>
        /// Uses the same field as Equals, so the hash stays consistent with equality.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)contractTypeOrCategoryValues).GetHashCode(comp);
    }
}
