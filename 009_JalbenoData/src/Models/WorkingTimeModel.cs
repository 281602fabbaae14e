/*
 * Holds its id and a ContractWorkingTimeModels collection, which starts as an empty list, so a new
 * model does not return null there.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class WorkingTimeModel
{
    public int WorkingTimeModelId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<ContractWorkingTimeModel> ContractWorkingTimeModels { get; set; } = new List<ContractWorkingTimeModel>();
}
