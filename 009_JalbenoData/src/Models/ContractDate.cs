/*
 * Belongs to one ContractEngagement through a required int key, and holds collections of
 * CashCommandPosContractDate and ContractDateConfirmation records.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractDate
{
    public int ContractDateId { get; set; }

    public int ContractEngagementId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ContractEngagement ContractEngagement { get; set; }

    /// <summary>
    /// Both collections start as empty lists, so items can be added to a new instance without a
    /// null check.
    /// </summary>
    public virtual ICollection<CashCommandPosContractDate> CashCommandPosContractDates { get; set; } = new List<CashCommandPosContractDate>();

    public virtual ICollection<ContractDateConfirmation> ContractDateConfirmations { get; set; } = new List<ContractDateConfirmation>();
}
