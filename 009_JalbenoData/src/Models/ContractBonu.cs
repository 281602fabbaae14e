/*
 * Joins one contract to one bonus through required int keys, each paired with a virtual reference
 * property.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractBonu
{
    public int ContractBonuId { get; set; }

    public int ContractId { get; set; }

    public int BonusId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// null! still leaves Contract null until it is set.
    /// </summary>
    public virtual Contract Contract { get; set; } = null!;

    public virtual Bonus Bonus { get; set; }
}
