/*
 * Holds one period of rates for a salary level: hourly, daily, monthly and service rates valid
 * between optional ValidFrom and ValidTo dates, with a note and fee rule text.
 */
using System;

namespace Jalbeno.Data.Models;

public class SalaryLevelData
{
    public int SalaryLevelDataId { get; set; }

    public int SalaryLevelId { get; set; }

    /// <summary>
    /// Both bounds are nullable DateOnly values; this class does not check that ValidFrom precedes
    /// ValidTo or that periods of one level do not overlap.
    /// </summary>
    public DateOnly? ValidFrom { get; set; }

    public DateOnly? ValidTo { get; set; }

    /// <summary>
    /// Stundensatz
    /// </summary>
    public double HourlyRate { get; set; }

    /// <summary>
    /// Tagesätze
    /// </summary>
    public double DailyRate { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    /// <summary>
    /// Monatsätze
    /// </summary>
    public double MonthlyRate { get; set; }

    public string? Note { get; set; }

    public string? FeeRuleSettings { get; set; }

    /// <summary>
    /// Dienste
    /// </summary>
    public double ServiceRate { get; set; }

    public virtual SalaryLevel SalaryLevel { get; set; } = null!;
}
