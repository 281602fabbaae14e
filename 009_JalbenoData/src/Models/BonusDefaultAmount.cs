/*
 * Default amount for one bonus, limited by an optional ValidFrom to ValidTo date range, an
 * optional ValidFromPercent and FilterSettings text. Either end of the date range may be left
 * unset.
 */
using System;


namespace Jalbeno.Data.Models;

public class BonusDefaultAmount
{
    public int BonusDefaultAmountId { get; set; }

    public int BonusId { get; set; }

    public DateOnly? ValidFrom { get; set; }

    public DateOnly? ValidTo { get; set; }

    public decimal? ValidFromPercent { get; set; }

    public double DefaultAmount { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public string FilterSettings { get; set; }

    public virtual Bonus Bonus { get; set; }
}
