/*
 * Two serializable records each hold an F# list of identifiers, one for departments or work areas
 * and one for contract types or categories, exposed through a getter-only Values property.
 */
using System;
using Absents;
using Microsoft.FSharp.Collections;

namespace Jalbeno.Absences.Config
{
    [Serializable]
    public sealed partial record DepartmentOrWorkareaCondition
    {
        /// <summary>
        /// Not readonly, so code in this assembly can reassign it after construction.
        /// </summary>
        internal FSharpList<DepartmentIdOrWorkAreaId> departmentOrWorkareaValues;

        public FSharpList<DepartmentIdOrWorkAreaId> Values => departmentOrWorkareaValues;

        /// <summary>
        /// Stores the list as given, without a null check.
        /// </summary>
        public DepartmentOrWorkareaCondition(FSharpList<DepartmentIdOrWorkAreaId> values)
        {
            departmentOrWorkareaValues = values;
        }
    }

    [Serializable]
    public sealed partial record ContractTypeOrContractTypeCategoryCondition
    {
        internal FSharpList<ContractTypeCategoryIdOrContractTypeId> contractTypeOrCategoryValues;

        public FSharpList<ContractTypeCategoryIdOrContractTypeId> Values => contractTypeOrCategoryValues;

        /// <summary>
        /// Keeps the caller's list unchanged; an empty list gives empty Values.
        /// </summary>
        public ContractTypeOrContractTypeCategoryCondition(FSharpList<ContractTypeCategoryIdOrContractTypeId> values)
        {
            contractTypeOrCategoryValues = values;
        }
    }
}
