/*
 * Describes one task inside a ProductionTemplate: its name, task type, duration in Days, optional
 * person, location, work area, required minutes and default owner group, and its position among
 * siblings through SortInParent. ParentProductionTemplateTaskId is a nullable id with no matching
 * reference property in this class. Dependency links appear in two collections, named for the
 * follower and predecessor roles, and ProjectTasks lists the tasks that refer to this template.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ProductionTaskTemplate
{
    public int ProductionTaskTemplateId { get; set; }

    public int ProductionTemplateId { get; set; }

    public int SortInParent { get; set; }

    public string Name { get; set; } = null!;

    public int ProjectTaskTypeId { get; set; }

    public int? PersonInChargeId { get; set; }

    public int? LocationId { get; set; }

    /// <summary>
    /// Days is a short, so a duration above 32767 does not fit.
    /// </summary>
    public short Days { get; set; }

    public int? ParentProductionTemplateTaskId { get; set; }

    public int? WorkAreaId { get; set; }

    /// <summary>
    /// Nullable and kept apart from Days, so a null value is distinct from zero minutes.
    /// </summary>
    public int? RequiredWorkingMinutes { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public int? DefaultOwnerGroupId { get; set; }

    public virtual ICollection<ProductionTaskDependencyTemplate> ProductionTaskDependencyTemplateFollowerProductionTaskTemplates { get; set; } = new List<ProductionTaskDependencyTemplate>();

    public virtual ICollection<ProductionTaskDependencyTemplate> ProductionTaskDependencyTemplatePredecessorProductionTaskTemplates { get; set; } = new List<ProductionTaskDependencyTemplate>();

    public virtual Location? Location { get; set; }

    public virtual Person? PersonInCharge { get; set; }

    public virtual ProductionTemplate ProductionTemplate { get; set; } = null!;

    public virtual ProjectTaskType ProjectTaskType { get; set; } = null!;

    public virtual ICollection<ProjectTask> ProjectTasks { get; set; } = new List<ProjectTask>();

    public virtual WorkArea? WorkArea { get; set; }

    public virtual OwnerGroup? DefaultOwnerGroup { get; set; }


}
