/*
 * A named travel-step status with a short Status value and a Settings string. TravelSteps lists
 * the travel steps that refer to it and starts empty on a new instance.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Reisestatus
/// </summary>
public partial class TravelStepStatus
{
    public int TravelStepStatusId { get; set; }

    public string Name { get; set; } = null!;

    public short Status { get; set; }

    public string? Settings { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<TravelStep> TravelSteps { get; set; } = new List<TravelStep>();
}
