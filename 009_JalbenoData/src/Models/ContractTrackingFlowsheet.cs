/*
 * Named flowsheet for tracking contracts in a given Module. It groups its ContractTrackingWorkflow
 * rows and the contract types that point to it through their optional ContractTrackingFlowsheetId.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractTrackingFlowsheet
{
    public int ContractTrackingFlowsheetId { get; set; }

    public string Name { get; set; } = null!;

    public int Module { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual ICollection<ContractTrackingWorkflow> ContractTrackingWorkflows { get; set; } = new List<ContractTrackingWorkflow>();

    public virtual ICollection<ContractType> ContractTypes { get; set; } = new List<ContractType>();
}
