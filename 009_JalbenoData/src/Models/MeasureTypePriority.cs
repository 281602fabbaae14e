/*
 * Names a priority level for measure types, with a sort order and optional BackColor and ForeColor
 * ints. Its MeasureTypes collection starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class MeasureTypePriority
{
    public int MeasureTypePriorityId { get; set; }

    public string Name { get; set; } = null!;

    public string? Description { get; set; }

    public short Sort { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// Both colour values are nullable ints, so null means nothing is stored, which is distinct
    /// from 0.
    /// </summary>
    public int? BackColor { get; set; }

    public int? ForeColor { get; set; }

    public virtual ICollection<MeasureType> MeasureTypes { get; set; } = new List<MeasureType>();
}
