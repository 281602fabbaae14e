/*
 * Holds one version row: Major, Minor and Build as separate ints, a VersionDate kept as text and
 * an optional LastDatabaseUpdateDate, plus Lm, Um, Lc and Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Nvdata
{
    public int NvdataId { get; set; }

    /// <summary>The module whose scripts this version row counts (ModulKey).</summary>
    public int ByModulScript { get; set; }

    public int Major { get; set; }

    public int Minor { get; set; }

    public int Build { get; set; }

    public string? VersionDate { get; set; }

    public DateTime? LastDatabaseUpdateDate { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }
}
