/*
 * Stores the layout and options of a report: its name, page orientation, display switches, module,
 * format settings, the columns it contains and the contract types linked to it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;
/// <summary>
///'Report'
/// </summary>
public class Rapport
{
    public int RapportId { get; set; }

	/// <summary>
	/// Name des Reports
	/// </summary>
    public string Name { get; set; } = null!;

    public bool IsLandscape { get; set; }

    public bool ShowFreeDays { get; set; }

    public short? Art { get; set; }

    public string? Mappe { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public bool ShowHoildayBalanceInfo { get; set; }

    public int Module { get; set; }

    /// <summary>
    /// FormatSettings is a free string held as is; this class does not parse it.
    /// </summary>
    public string? FormatSettings { get; set; }

    public virtual ICollection<ContractType> ContractTypes { get; set; } = new List<ContractType>();

    public virtual ICollection<RapportColumn> RapportColumns { get; set; } = new List<RapportColumn>();
}
