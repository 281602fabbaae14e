/*
 * Links one seating plan to one price category with no season involved, unlike
 * SeasonSeatingPlanPriceCategory, and both references are required.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Zusatzpreise für Sitzplatzgruppen
/// </summary>
public partial class SeatingPlanPriceCategory
{
    public int SeatingPlanPriceCategoryId { get; set; }

    public int SeatingPlanId { get; set; }

    public int PriceCategoryId { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    /// <summary>
    /// Holds the TicketPrice rows that point to this particular plan and category pair.
    /// </summary>
    public virtual ICollection<TicketPrice> TicketPrices { get; set; } = new List<TicketPrice>();

    public virtual PriceCategory PriceCategory { get; set; } = null!;

    public virtual SeatingPlan SeatingPlan { get; set; } = null!;
}
