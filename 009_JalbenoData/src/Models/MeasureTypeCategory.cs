/*
 * Names a category of measure types with a byte value, description and sort order. MeasureTypes
 * starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class MeasureTypeCategory
{
    public int MeasureTypeCategoryId { get; set; }

    /// <summary>
    /// Carries the 1 suffix because C# forbids a member named like its enclosing class.
    /// </summary>
    public byte MeasureTypeCategory1 { get; set; }

    public string Name { get; set; } = null!;

    public string? Description { get; set; }

    public short Sort { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<MeasureType> MeasureTypes { get; set; } = new List<MeasureType>();
}
