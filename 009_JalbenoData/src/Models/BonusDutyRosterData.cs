using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// A bonus booked for a contract on one date in the duty roster.
/// </summary>
public class BonusDutyRosterData
{
    public int BonusDutyRosterDataId { get; set; }

    public int BonusId { get; set; }

    /// <summary>
    /// bonus value (e.g. used calculating pauschale)
    /// </summary>
    public float DataValue { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int? Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int? Uc { get; set; }

    public int? CostUnitId { get; set; }

    public int? BonusSalaryLevelId { get; set; }

    /// <summary>
    /// Whole-number percentage; fractional percentages cannot be stored.
    /// </summary>
    public int? Percentage { get; set; }

    /// <summary>
    /// One row per date; the date has no time part.
    /// </summary>
    public DateOnly Date { get; set; }

    public int ContractId { get; set; }

    public virtual Bonus Bonus { get; set; } = null!;

    public virtual SalaryLevel? BonusSalaryLevel { get; set; }

    public virtual Contract Contract { get; set; } = null!;

    public virtual CostUnit? CostUnit { get; set; }
}
