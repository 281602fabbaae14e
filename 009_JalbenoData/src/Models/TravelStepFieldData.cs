/*
 * Attaches a travel step field type to a travel step through two required ids and navigations;
 * TravelStep starts as null!, while TravelStepFieldType starts at its default null.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class TravelStepFieldData
{
    public int TravelStepFieldDataId { get; set; }

    public int TravelStepFieldTypeId { get; set; }

    public int TravelStepId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual TravelStepFieldType TravelStepFieldType { get; set; }

    public virtual TravelStep TravelStep { get; set; } = null!;
}
