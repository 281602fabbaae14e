/*
 * Describes a named group of seats that belongs to exactly one seating plan, is ordered within it
 * by OrderNo and is referenced by ticket prices.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Sitzgruppen im Sitzplan
/// </summary>
public partial class SeatGroup
{
    public int SeatGroupId { get; set; }

    public string Name { get; set; } = null!;

    public int SeatingPlanId { get; set; }

    public int OrderNo { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    /// <summary>
    /// NumberOfSeats is a short, so this property can hold at most 32767 seats.
    /// </summary>
    public short NumberOfSeats { get; set; }

    public virtual SeatingPlan SeatingPlan { get; set; } = null!;

    public virtual ICollection<TicketPrice> TicketPrices { get; set; } = new List<TicketPrice>();
}
