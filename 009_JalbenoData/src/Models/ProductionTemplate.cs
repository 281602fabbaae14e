/*
 * Groups a named, described set of task templates under one owner group, and lists the season
 * productions that use it; ProductionTemplateCategory is a byte code with no enum in this class.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ProductionTemplate
{
    public int ProductionTemplateId { get; set; }

    public string Name { get; set; } = null!;

    public string Description { get; set; } = null!;

    /// <summary>
    /// Produktionsart
    /// </summary>
    public byte ProductionTemplateCategory { get; set; }

    public int OwnerGroupId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// Null on a new instance despite its type; OwnerGroupId is non-nullable and defaults to 0.
    /// </summary>
    public virtual OwnerGroup OwnerGroup { get; set; } = null!;

    public virtual ICollection<ProductionInSeason> ProductionInSeasons { get; set; } = new List<ProductionInSeason>();

    public virtual ICollection<ProductionTaskTemplate> ProductionTaskTemplates { get; set; } = new List<ProductionTaskTemplate>();
}
