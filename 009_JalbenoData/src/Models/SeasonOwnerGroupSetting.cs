/*
 * Stores cost values for one season and one owner group: flat and per-performance amounts as
 * decimal and percentages as double. Both links are required and pair SeasonId and OwnerGroupId
 * with their navigations.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class SeasonOwnerGroupSetting
{
    public int SeasonOwnerGroupSettingId { get; set; }

    public int SeasonId { get; set; }

    public int OwnerGroupId { get; set; }

    public decimal RehearsalFlatFee { get; set; }

    public decimal TravelCosts { get; set; }

    public double AgencyPercent { get; set; }

    public double SocialCostsPercent { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public decimal TravelCostsPerformance { get; set; }

    public decimal OvernightCostsFlat { get; set; }

    public decimal OvernightCostsPerformance { get; set; }

    /// <summary>
    /// SeasonStartDate and SeasonEndDate are nullable and stored on this row on their own, so
    /// assigning them does not change the linked Season's StartDate or EndDate.
    /// </summary>
    public DateOnly? SeasonStartDate { get; set; }

    public DateOnly? SeasonEndDate { get; set; }

    public virtual OwnerGroup OwnerGroup { get; set; } = null!;

    public virtual Season Season { get; set; } = null!;
}
