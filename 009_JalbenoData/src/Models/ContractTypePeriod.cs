/*
 * Dated period of a contract type, holding debit service counts in total, per month and per
 * season, plus minute values for each weekday. Start and End are nullable, so either may be left
 * unset.
 */
using System;


namespace Jalbeno.Data.Models;

public class ContractTypePeriod
{
    public int ContractTypePeriodId { get; set; }

    public int ContractTypeId { get; set; }

    public DateOnly? Start { get; set; }

    public DateOnly? End { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string Note { get; set; }

    public double DebitServicesCount { get; set; }

    public double DebitServicesCountPerMonth { get; set; }

    /// <summary>
    /// There is one int per weekday, counted in minutes; for example 480 in MonMinutes is eight
    /// hours for Monday.
    /// </summary>
    public int MonMinutes { get; set; }

    public int TueMinutes { get; set; }

    public int WedMinutes { get; set; }

    public int ThuMinutes { get; set; }

    public int FriMinutes { get; set; }

    public int SatMinutes { get; set; }

    public int SunMinutes { get; set; }

    public double DebitServicesCountPerSeason { get; set; }

    public virtual ContractType ContractType { get; set; } = null!;
}
