/*
 * Holds default daily and flat costs, as decimals, for one location over an optional date range,
 * with a note.
 */
using System;

namespace Jalbeno.Data.Models;

public class LocationRate
{
    public int LocationRateId { get; set; }

    public int LocationId { get; set; }

    /// <summary>
    /// Both ends are nullable, so a rate may have no start, no end, or neither.
    /// </summary>
    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    public decimal DefaultDailyCosts { get; set; }

    public decimal DefaultFlatCosts { get; set; }

    public string Note { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Location Location { get; set; }
}
