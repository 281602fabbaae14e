/*
 * Sets how many days and hours, as floats, are compensated for one mix of holiday category,
 * day-of-week category and shift type within one rule set, with a working-time rule carried as a
 * string.
 */
using System;

namespace Jalbeno.Data.Models;

public class HolidayCompensationRule
{
    public int HolidayCompensationRuleId { get; set; }

    /// <summary>
    /// An int here, while Holiday.HolidayCategory is a byte?, so matching the two needs a
    /// conversion and a null check.
    /// </summary>
    public int HolidayCategory { get; set; }

    public int DayOfWeekCategory { get; set; }

    public float CompensationDays { get; set; }

    public float CompensationHours { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public int HolidayCompensationRuleSetId { get; set; }

    public string RegulareWorkingTimeRule { get; set; }

    public int ShiftType { get; set; }

    public virtual HolidayCompensationRuleSet HolidayCompensationRuleSet { get; set; }
}
