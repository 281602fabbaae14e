/*
 * Names a price category with a ShortName, a PlanPreis value, a range of nullable float columns
 * and an IncomeMax. It links the category to ActivityDetail, ProductionInSeason and both
 * seating-plan price category collections.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class PriceCategory
{
    public string ShortName { get; set; } = null!;

    public string Name { get; set; } = null!;

    public int PriceCategoryId { get; set; }

    public float? PlanPreis { get; set; }

    /// <summary>
    /// Bis50 through Bis100 are nullable floats, so null is distinct from 0 and each value may be
    /// unset on its own.
    /// </summary>
    public float? Bis50 { get; set; }

    public float? Bis60 { get; set; }

    public float? Bis70 { get; set; }

    public float? Bis75 { get; set; }

    public float? Bis80 { get; set; }

    public float? Bis85 { get; set; }

    public float? Bis90 { get; set; }

    public float? Bis95 { get; set; }

    public float? Bis100 { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// A non-nullable decimal, so a new instance starts at 0 until it is set.
    /// </summary>
    public decimal IncomeMax { get; set; }

    public bool IsInactive { get; set; }

    public virtual ICollection<ActivityDetail> ActivityDetails { get; set; } = new List<ActivityDetail>();

    public virtual ICollection<ProductionInSeason> ProductionInSeasons { get; set; } = new List<ProductionInSeason>();

    public virtual ICollection<SeasonSeatingPlanPriceCategory> SeasonSeatingPlanPriceCategories { get; set; } = new List<SeasonSeatingPlanPriceCategory>();

    public virtual ICollection<SeatingPlanPriceCategory> SeatingPlanPriceCategories { get; set; } = new List<SeatingPlanPriceCategory>();
}
