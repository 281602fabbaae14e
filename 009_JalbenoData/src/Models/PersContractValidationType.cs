/*
 * Names a PersContractValidationType and holds its ContractType rows and its sortable
 * PersContractValidationStatus rows, both empty by default.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class PersContractValidationType
{
    public int PersContractValidationTypeId { get; set; }

    public string Name { get; set; } = null!;

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    /// <summary>
    /// Nullable. When set, it is matched by ContractStatusIdForNewContractsNavigation, a
    /// ContractApprovalStatus; that navigation is nullable for the unset case.
    /// </summary>
    public int? ContractStatusIdForNewContracts { get; set; }

    public virtual ContractApprovalStatus? ContractStatusIdForNewContractsNavigation { get; set; }

    public virtual ICollection<ContractType> ContractTypes { get; set; } = new List<ContractType>();

    public virtual ICollection<PersContractValidationStatus> PersContractValidationStatuses { get; set; } = new List<PersContractValidationStatus>();
}
