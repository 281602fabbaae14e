/*
 * Describes a task of a production. The production, owner group and task type ids are required
 * ints, while the variant, task template, location and work area ids are int? and may be null.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ProjectTask
{
    public int ProjectTaskId { get; set; }

    public int ProductionId { get; set; }

    public int OwnerGroupId { get; set; }

    public int ProjectTaskTypeId { get; set; }

    public int? VariantId { get; set; }

    public int? ProductionTaskTemplateId { get; set; }

    public int? LocationId { get; set; }

    public int? WorkAreaId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// Each of the seven ids has a navigation property of the matching name, and none of them has
    /// an initializer, so all start null.
    /// </summary>
    public virtual Production Production { get; set; }

    public virtual OwnerGroup OwnerGroup { get; set; }

    public virtual ProjectTaskType ProjectTaskType { get; set; }

    public virtual Variant Variant { get; set; }

    public virtual ProductionTaskTemplate ProductionTaskTemplate { get; set; }

    public virtual Location Location { get; set; }

    public virtual WorkArea WorkArea { get; set; }
}
