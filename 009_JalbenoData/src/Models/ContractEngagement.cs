/*
 * Engagement within a contract, optionally tied to a role, a production and a cost unit over an
 * optional date range, with rehearsal and performance counts. It groups contract dates, salary
 * rules and production costs, and exposes an unmapped Period built from its dates.
 */
using System;

using System.Collections.Generic;

using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models;

public class ContractEngagement
{
    public int ContractId { get; set; }

    public int? RoleId { get; set; }

    public int ContractEngagementId { get; set; }

    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    /// <summary>
    /// Nullable short counts, whereas RehearsalsCompensatedByPerformance below is a required int.
    /// </summary>
    public short? CompensatedRehearselDays { get; set; }

    public short? ProjectedPerformanceCount { get; set; }


    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public int? ProductionId { get; set; }

    public int RehearsalsCompensatedByPerformance { get; set; }

    public int? CostUnitId { get; set; }

    public virtual Contract Contract { get; set; }

    public virtual ICollection<ContractDate> ContractDates { get; set; } = new List<ContractDate>();

    public virtual ICollection<ContractSalaryRule> ContractSalaryRules { get; set; } = new List<ContractSalaryRule>();

    public virtual CostUnit CostUnit { get; set; }

    public virtual Production Production { get; set; }

    public virtual ICollection<ProductionCost> ProductionCosts { get; set; } = new List<ProductionCost>();

    public virtual Role Role { get; set; }


    /// <summary>
    /// Excluded from database mapping and rebuilt from StartDate and EndDate on each read, so it
    /// never goes stale.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public DateOnlyPeriod Period
    {
        get
        {
            return new DateOnlyPeriod(StartDate, EndDate);
        }
    }

}
