/*
 * Records a cleaning of one location with one cleaning type. Both required int keys are paired
 * with virtual reference properties.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Cleaning
{
    public int CleaningId { get; set; }

    public int LocationId { get; set; }

    public int CleaningTypeId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Location Location { get; set; }

    public virtual CleaningType CleaningType { get; set; }
}
