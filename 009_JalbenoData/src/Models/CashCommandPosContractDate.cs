using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Links a payment line to one contract date, so a line can cover several dates.
/// </summary>
public class CashCommandPosContractDate
{
    public int CashCommandPosContractDateId { get; set; }

    public int CashCommandPosId { get; set; }

    public int ContractDateId { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int Uc { get; set; }

    public virtual CashCommandPos CashCommandPos { get; set; } = null!;

    /// <summary>
    /// Required navigation; a link row needs the contract date to exist.
    /// </summary>
    public virtual ContractDate ContractDate { get; set; } = null!;
}
