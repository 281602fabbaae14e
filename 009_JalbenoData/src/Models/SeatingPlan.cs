/*
 * A seating plan belongs to one Location through LocationId and splits its seats into SeatGroups.
 * Activity details and productions in a season point back to it, as do two kinds of price-category
 * link: one bound to a season and one that is not.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Sitzpläne
/// </summary>
public partial class SeatingPlan
{
    public int SeatingPlanId { get; set; }

    public string Name { get; set; } = null!;

    public int LocationId { get; set; }

    public int OrderNo { get; set; }

    /// <summary>
    /// IsInactive defaults to false, so a newly created plan counts as active until the flag is
    /// set.
    /// </summary>
    public bool IsInactive { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual Location Location { get; set; } = null!;

    /// <summary>
    /// These inverse collections start as empty lists rather than null on a new instance.
    /// </summary>
    public virtual ICollection<ActivityDetail> ActivityDetails { get; set; } = new List<ActivityDetail>();

    public virtual ICollection<ProductionInSeason> ProductionInSeasons { get; set; } = new List<ProductionInSeason>();

    public virtual ICollection<SeasonSeatingPlanPriceCategory> SeasonSeatingPlanPriceCategories { get; set; } = new List<SeasonSeatingPlanPriceCategory>();

    public virtual ICollection<SeatGroup> SeatGroups { get; set; } = new List<SeatGroup>();

    public virtual ICollection<SeatingPlanPriceCategory> SeatingPlanPriceCategories { get; set; } = new List<SeatingPlanPriceCategory>();
}
