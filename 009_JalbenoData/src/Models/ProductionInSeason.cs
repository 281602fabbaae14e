/*
 * Places a production in a season. ProductionId and SeasonId are required ints, while the
 * template, seating plan and price category ids are int? and may be null, so their navigations can
 * be left without an entity.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ProductionInSeason
{
    public int ProductionInSeasonId { get; set; }

    public int ProductionId { get; set; }

    public int SeasonId { get; set; }

    public int? ProductionTemplateId { get; set; }

    public int? SeatingPlanId { get; set; }

    public int? PriceCategoryId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Production Production { get; set; } = null!;

    public virtual Season Season { get; set; }

    public virtual ProductionTemplate ProductionTemplate { get; set; }

    public virtual SeatingPlan SeatingPlan { get; set; }

    public virtual PriceCategory PriceCategory { get; set; }
}
