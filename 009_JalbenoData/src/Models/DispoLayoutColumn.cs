/*
 * Stores one named layout column with its sort value, visibility and its column, fixed-column and
 * filter settings as strings.
 */
using System;

namespace Jalbeno.Data.Models;

public class DispoLayoutColumn
{
    public short? Sort { get; set; }

    public int DispoLayoutColumnId { get; set; }

    /// <summary>
    /// Nullable and with no object reference, so a column can exist without belonging to any
    /// layout.
    /// </summary>
    public int? DispoLayoutId { get; set; }

    public string Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public bool? IsVisible { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string ColumnSettings { get; set; }

    public string FixedColumnSettings { get; set; }

    public string ColumnFilterSettings { get; set; }
}
