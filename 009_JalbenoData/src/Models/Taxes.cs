/*
 * Stores a tax value of a given TaxType with an optional validity range; cash-command positions
 * and order positions refer to it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class Taxes
{
    public int TaxId { get; set; }

    /// <summary>
    /// ValidFrom and ValidTo are both nullable DateOnly values, and each one is set independently
    /// of the other.
    /// </summary>
    public DateOnly? ValidFrom { get; set; }

    public DateOnly? ValidTo { get; set; }

    public float TaxValue { get; set; }

    public int TaxType { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public virtual ICollection<CashCommandPos> CashCommandPos { get; set; } = new List<CashCommandPos>();

    public virtual ICollection<OrderPos> OrderPos { get; set; } = new List<OrderPos>();
}
