/*
 * Describes one working period of a Contract: optional start and end dates, a float WorkPercent,
 * required counts per month, season and week, and seven daily minute totals.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractPartTimePeriod
{
    public int ContractPartTimePeriodId { get; set; }

    public int ContractId { get; set; }

    /// <summary>
    /// Both ends are nullable DateOnly values, so either side of the period may be left unset.
    /// </summary>
    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    public float WorkPercent { get; set; }

    public int DebitServicesCountPerMonth { get; set; }

    public int DebitServicesCountPerSeason { get; set; }

    public int DebitServicesCountPerWeek { get; set; }

    /// <summary>
    /// Day0 through Day6 are seven separate int fields, one minute count each; the class does not
    /// say which weekday an index means.
    /// </summary>
    public int WorkingMinutesDay0 { get; set; }

    public int WorkingMinutesDay1 { get; set; }

    public int WorkingMinutesDay2 { get; set; }

    public int WorkingMinutesDay3 { get; set; }

    public int WorkingMinutesDay4 { get; set; }

    public int WorkingMinutesDay5 { get; set; }

    public int WorkingMinutesDay6 { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Contract Contract { get; set; } = null!;
}
