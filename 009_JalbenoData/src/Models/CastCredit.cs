/*
 * Links one contract and one credit type to up to two casts, the replacement and the service cast,
 * each int key paired with a virtual reference property.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CastCredit
{
    public int CastCreditId { get; set; }

    public int CastCreditTypeId { get; set; }

    public int? ReplacementCastId { get; set; }

    public int? ServiceCastId { get; set; }

    public int ContractId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual CastCreditType CastCreditType { get; set; }

    /// <summary>
    /// The null! initializer still leaves ReplacementCast null on a new instance; the ! only
    /// silences nullable warnings.
    /// </summary>
    public virtual Cast ReplacementCast { get; set; } = null!;

    public virtual Cast ServiceCast { get; set; }

    public virtual Contract Contract { get; set; }
}
