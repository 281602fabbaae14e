/*
 * Ties one row to a Person, BudgetItem, TimeAccount, Contract and CostCenter at once, each through
 * an int id and a matching navigation property.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CostPlanPosition
{
    public int CostPlanPositionId { get; set; }

    /// <summary>
    /// All five ids are plain int, not int?, so none can be left empty; an unset one simply reads
    /// as 0.
    /// </summary>
    public int PersonId { get; set; }

    public int BudgetItemId { get; set; }

    public int TimeAccountId { get; set; }

    public int ContractId { get; set; }

    public int CostCenterId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; }

    public virtual BudgetItem BudgetItem { get; set; }

    public virtual TimeAccount TimeAccount { get; set; }

    public virtual Contract Contract { get; set; }

    public virtual CostCenter CostCenter { get; set; }
}
