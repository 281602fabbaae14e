/*
 * Decides whether a user falls under a condition node. It builds a filter from the user's
 * contracts and asks whether any of the condition's values passes that filter. A condition with no
 * values never matches.
 */
using System;
using System.Linq;
using AbsenceApprovalHelpers;
using Absents;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Jalbeno.Data.Models;

namespace Jalbeno.Absences.Config
{
    // Whether a requester meets a condition node, judged on the contracts of the user's person
    // (loaded with their contract types and departments' work areas).
    public sealed partial record DepartmentOrWorkareaCondition
    {
        public bool UserIsInDepartmentOrWorkArea(User user)
        {
            // With no person the list is empty. Contracts without departments add nothing, and
            // each department contributes its work area.
            var workAreas = user.Person?.Contracts.SelectMany(c => c.ContractDepartments).Select(d => d.WorkArea).ToList() ?? new();
            // Department ids and work-area ids are each de-duplicated before the filter gets them.
            var filter = new WorkflowComparers.DepartmentOrWorkareaFilter(ListModule.OfSeq(workAreas.Select(w => w.DepartmentId).Distinct()),
                ListModule.OfSeq(workAreas.Select(w => w.WorkAreaId).Distinct()));
            // True as soon as one configured value passes the filter; false for an empty value
            // list.
            return ListModule.Exists(filter, departmentOrWorkareaValues);
        }
    }

    public sealed partial record ContractTypeOrContractTypeCategoryCondition
    {
        public bool UserIsInContractType(User user)
        {
            // No person gives an empty contract list.
            var contracts = user.Person?.Contracts.ToList() ?? new();
            // First, the distinct contract type ids. Second, the category ids picked by the
            // selector, one for each contract that yields one, kept in contract order.
            var filter = new WorkflowComparers.ContractTypeFilter(ListModule.OfSeq(contracts.Select(c => c.ContractTypeId).Distinct()),
                ListModule.Choose(WorkflowComparers.ContractTypeCategoryIdSelector.Instance, ListModule.OfSeq(contracts)));
            // Any single matching value is enough.
            return ListModule.Exists(filter, contractTypeOrCategoryValues);
        }
    }
}
