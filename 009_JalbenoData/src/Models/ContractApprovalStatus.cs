/*
 * Approval status for contracts with a name, a short name, and an optional Sort and StatusTyp.
 * Contracts, contract validation statuses and contract validation types all reference it through
 * its three collections.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractApprovalStatus
{
    public int ContractApprovalStatusId { get; set; }

    public string Name { get; set; } = null!;

    public string ShortName { get; set; }

    /// <summary>
    /// Both are nullable shorts, so sorting or filtering by them must handle missing values.
    /// </summary>
    public short? Sort { get; set; }

    public short? StatusTyp { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<Contract> Contracts { get; set; } = new List<Contract>();

    public virtual ICollection<PersContractValidationStatus> PersContractValidationStatuses { get; set; } = new List<PersContractValidationStatus>();

    public virtual ICollection<PersContractValidationType> PersContractValidationTypes { get; set; } = new List<PersContractValidationType>();
}
