/*
 * Holds one budget value, stored as a double, together with a BudgetBase byte and notes, for one
 * time account in one year-close period.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class TimeAccountBudget
{
    public int TimeAccountBudgetId { get; set; }

    public int YearCloseId { get; set; }

    public int TimeAccountId { get; set; }

    public double BudgetValue { get; set; }

    public byte BudgetBase { get; set; }

    public string? Notes { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public virtual TimeAccount TimeAccount { get; set; } = null!;

    /// <summary>
    /// YearCloseId pairs with the YearClose navigation, whose type is YearClosePeriod rather than a
    /// class with the same name.
    /// </summary>
    public virtual YearClosePeriod YearClose { get; set; } = null!;
}
