/*
 * Links two task templates as predecessor and follower, with a dependency kind and a day offset,
 * forming one edge between task templates.
 */
using System;

namespace Jalbeno.Data.Models;

public class ProductionTaskDependencyTemplate
{
    public int ProductionTaskDependencyTemplateId { get; set; }

    public int PredecessorProductionTaskTemplateId { get; set; }

    public int FollowerProductionTaskTemplateId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// 0-FS,1-FF,2-SF,3-SS;
    /// Beziehung
    /// </summary>
    public byte DependencyType { get; set; }

    /// <summary>
    /// LeadTime, LagDays negativ
    /// </summary>
    public int LagDays { get; set; }

    /// <summary>
    /// Starts as null despite its non-nullable type, as does the predecessor reference below, until
    /// a value is assigned.
    /// </summary>
    public virtual ProductionTaskTemplate FollowerProductionTaskTemplate { get; set; } = null!;

    public virtual ProductionTaskTemplate PredecessorProductionTaskTemplate { get; set; } = null!;
}
