/*
 * Joins a season, a seating plan price category and a seat group through three required ids and
 * their navigations; this type holds no amount or price value.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class TicketPrice
{
    public int TicketPriceId { get; set; }

    public int SeasonId { get; set; }

    public int SeatingPlanPriceCategoryId { get; set; }

    public int SeatGroupId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Season Season { get; set; }

    public virtual SeatingPlanPriceCategory SeatingPlanPriceCategory { get; set; }

    public virtual SeatGroup SeatGroup { get; set; }
}
