using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// A bonus granted on a cast entry, with an amount and an optional budget item.
/// </summary>
public class CastBonu
{
    public int CastBonusId { get; set; }

    public int CastId { get; set; }

    public int BonusId { get; set; }

    public string? Note { get; set; }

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

    /// <summary>
    /// decimal, unlike the float DataValue on BonusDutyRosterData; convert explicitly when
    /// comparing.
    /// </summary>
    public decimal BonusValue { get; set; }

    /// <summary>
    /// Null means no budget item is assigned to this bonus.
    /// </summary>
    public int? BudgetItemId { get; set; }

    public virtual Bonus Bonus { get; set; } = null!;

    public virtual BudgetItem? BudgetItem { get; set; }

    public virtual Cast Cast { get; set; } = null!;
}
