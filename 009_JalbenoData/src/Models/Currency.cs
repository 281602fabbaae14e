/*
 * Describes a currency by symbol, name, ISO code and an optional default rate, and lists the cash
 * command positions, contracts, tours and wage types that refer to it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Currency
{
    public int CurrencyId { get; set; }

    public string CurrencySymbol { get; set; }

    public string CurrencyName { get; set; }

    /// <summary>
    /// Nullable double, so a missing default rate (null) stays apart from a stored rate of 0.
    /// </summary>
    public double? DefaultCurrencyRate { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    /// <summary>
    /// A plain int with no rule here tying it to the rate; a new instance starts at 0.
    /// </summary>
    public int Unit { get; set; }

    public string CurrencyIsocode { get; set; }

    public virtual ICollection<CashCommandPos> CashCommandPos { get; set; } = new List<CashCommandPos>();

    public virtual ICollection<Contract> Contracts { get; set; } = new List<Contract>();

    public virtual ICollection<Tour> Tours { get; set; } = new List<Tour>();

    public virtual ICollection<WageType> WageTypes { get; set; } = new List<WageType>();
}
