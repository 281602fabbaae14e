/*
 * Connects a season and a price category, optionally narrowed to one seating plan, with an
 * optional IncomeMax and note for that combination.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class SeasonSeatingPlanPriceCategory
{
    public int SeasonSeatingPlanPriceCategoryId { get; set; }

    public int SeasonId { get; set; }

    /// <summary>
    /// A null SeatingPlanId leaves the SeatingPlan navigation null, while Season and PriceCategory
    /// are required references.
    /// </summary>
    public int? SeatingPlanId { get; set; }

    public int PriceCategoryId { get; set; }

    public double? IncomeMax { get; set; }

    public string? Note { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public virtual PriceCategory PriceCategory { get; set; } = null!;

    public virtual Season Season { get; set; } = null!;

    public virtual SeatingPlan? SeatingPlan { get; set; }
}
