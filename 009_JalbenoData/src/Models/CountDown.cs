/*
 * Ties one row to a Production, an ActivityType and a CountDownType by required ids, with an
 * optional second ActivityType, an optional Location and an optional RulePerformanceStage, and
 * gathers Activities and Roles.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CountDown
{
    public int CountDownId { get; set; }

    public int ProductionId { get; set; }

    public int ActivityTypeId { get; set; }

    public int? ForActivityTypeId { get; set; }

    public int CountDownTypeId { get; set; }

    public int? LocationId { get; set; }

    public int? RulePerformanceStageId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Production Production { get; set; }

    public virtual ActivityType ActivityType { get; set; }

    /// <summary>
    /// ForActivityType reaches the same ActivityType table as ActivityType through its own nullable
    /// id, so the two must be told apart by their id fields.
    /// </summary>
    public virtual ActivityType ForActivityType { get; set; }

    public virtual CountDownType CountDownType { get; set; }

    public virtual Location Location { get; set; }

    /// <summary>
    /// RulePerformanceStage is typed as a Location, like Location above, and is filled through
    /// RulePerformanceStageId.
    /// </summary>
    public virtual Location RulePerformanceStage { get; set; }

    public virtual ICollection<Activity> Activities { get; set; } = new List<Activity>();

    public virtual ICollection<Role> Roles { get; set; } = new List<Role>();
}
