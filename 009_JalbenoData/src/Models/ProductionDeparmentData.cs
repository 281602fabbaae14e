/*
 * Ties a production to a season through two required int ids, each with its navigation property,
 * and holds no other data besides Lm, Um, Lc and Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ProductionDeparmentData
{
    public int ProductionDeparmentDataId { get; set; }

    public int ProductionId { get; set; }

    public int SeasonId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Production Production { get; set; } = null!;

    public virtual Season Season { get; set; }
}
