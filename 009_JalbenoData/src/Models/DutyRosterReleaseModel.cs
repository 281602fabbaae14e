/*
 * Names a release model with a free-text note, and lists the departments assigned to it and the
 * workflow steps that belong to it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class DutyRosterReleaseModel
{
    public int DutyRosterReleaseModelId { get; set; }

    public string Name { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public string Note { get; set; }

    public virtual ICollection<Department> Departments { get; set; } = new List<Department>();

    /// <summary>
    /// Each workflow points back through a non-nullable DutyRosterReleaseModelId, so a workflow
    /// cannot leave its model id empty.
    /// </summary>
    public virtual ICollection<DutyRosterReleaseWorkflow> DutyRosterReleaseWorkflows { get; set; } = new List<DutyRosterReleaseWorkflow>();
}
