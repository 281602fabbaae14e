using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// stores calendar information for the year of 1940-2100
/// </summary>
public class Calendar
{
    public DateOnly Date { get; set; }

    public string? Memo { get; set; }

    public string? Code { get; set; }

    /// <summary>
    /// float, so planning values are approximate.
    /// </summary>
    public float? PlanCalendar { get; set; }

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

    /// <summary>
    /// Spelled "Calender", unlike the class name; keep the spelling when querying.
    /// </summary>
    public int CalenderId { get; set; }
}
