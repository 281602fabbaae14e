/*
 * Named category grouping BodyMeasure rows through a one-to-many collection. Sort is nullable, so
 * any ordering by it must handle missing values.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class BodyMeasureCategory
{
    public int BodyMeasureCategoryId { get; set; }

    public int? Sort { get; set; }

    public string Name { get; set; } 

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public virtual ICollection<BodyMeasure> BodyMeasures { get; set; } = new List<BodyMeasure>();
}
