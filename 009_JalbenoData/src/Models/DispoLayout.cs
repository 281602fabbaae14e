/*
 * Stores a named layout as separate strings for filter, column, fixed-column and general settings;
 * it holds no reference to DispoLayoutColumn rows, which point back only by their own nullable id.
 */
using System;

namespace Jalbeno.Data.Models;

public class DispoLayout
{
    public string Name { get; set; }

    public int DispoLayoutId { get; set; }

    public short? Hdmstd { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string FilterSettings { get; set; }

    public string ColumnSettings { get; set; }

    public string FixedColumnSettings { get; set; }

    public string Settings { get; set; }
}
