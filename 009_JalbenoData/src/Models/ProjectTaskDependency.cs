/*
 * Links two activities, one as predecessor and one as successor; both ids are required, and both
 * navigations point at Activity.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ProjectTaskDependency
{
    public int ProjectTaskDependencyId { get; set; }

    public int PredecessorActivityId { get; set; }

    public int SuccessorActivityId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Activity PredecessorActivity { get; set; }

    public virtual Activity SuccessorActivity { get; set; }
}
