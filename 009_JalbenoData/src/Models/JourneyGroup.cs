/*
 * Defines a journey group with a short and a full name, optionally placed under a branch, and
 * lists the timetables, timetable production defaults, role types and roles linked to it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class JourneyGroup
{
    /// <summary>
    /// Nullable, so a group can stand outside any branch, and JourneyGroupBranch then has nothing
    /// to refer to.
    /// </summary>
    public int? JourneyGroupBranchId { get; set; }

    public int JourneyGroupId { get; set; }

    public string ShortName { get; set; }

    public string Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual JourneyGroupBranch JourneyGroupBranch { get; set; }

    public virtual ICollection<JourneyTimetableProductionDefault> JourneyTimetableProductionDefaults { get; set; } = new List<JourneyTimetableProductionDefault>();

    public virtual ICollection<JourneyTimetable> JourneyTimetables { get; set; } = new List<JourneyTimetable>();

    public virtual ICollection<RoleType> RoleTypes { get; set; } = new List<RoleType>();

    public virtual ICollection<Role> Roles { get; set; } = new List<Role>();
}
