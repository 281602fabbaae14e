using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Links a payment line to a cast entry. Both keys and the audit user columns are required.
/// </summary>
public class CashCommandPosCast
{
    public int CashCommandPosCastId { get; set; }

    public int CashCommandPosId { get; set; }

    public int CastId { get; set; }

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
    /// Required navigation; the referenced cast must exist.
    /// </summary>
    public virtual Cast Cast { get; set; } = null!;
}
