using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Join row between a measure type and an activity. Both keys are required, so each row links
/// exactly one of each.
/// </summary>
public class MeasureTypesInActivity
{
    public int MeasureTypesInActivityId { get; set; }

    public int MeasureTypeId { get; set; }

    public int ActivityId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual MeasureType MeasureType { get; set; } = null!;

    public virtual Activity Activity { get; set; }
}
