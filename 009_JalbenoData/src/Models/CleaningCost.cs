/*
 * Net price for one cleaning type, identified by Name and Code, valid between optional start and
 * end dates, with optional CleaningCostRule text.
 */
using System;


namespace Jalbeno.Data.Models;

public class CleaningCost
{
    public int CleaningCostId { get; set; }

    public int CleaningTypeId { get; set; }

    public string Name { get; set; } = null!;

    public string Code { get; set; } = null!;

    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    public decimal NetPrice { get; set; }

    public string CleaningCostRule { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// The null! initialiser lets this non-nullable reference compile; it stays null until set or
    /// loaded.
    /// </summary>
    public virtual CleaningType CleaningType { get; set; } = null!;
}
