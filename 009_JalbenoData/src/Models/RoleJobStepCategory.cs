/*
 * Names a category of role job steps with module, sort order and a byte value for preparation or
 * scene steps, and lists the steps filed under it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class RoleJobStepCategory
{
    public int RoleJobStepCategoryId { get; set; }

    public string Name { get; set; } = null!;

    public short Module { get; set; }

    public short Sort { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public byte IsPreparationOrSceneStep { get; set; }

    public virtual ICollection<RoleJobStep> RoleJobSteps { get; set; } = new List<RoleJobStep>();
}
