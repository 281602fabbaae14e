/*
 * Names a branch with an optional sort value and lists the journey groups placed under it through
 * their nullable branch id.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class JourneyGroupBranch
{
    public short? Sort { get; set; }

    public string Name { get; set; }

    public int JourneyGroupBranchId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<JourneyGroup> JourneyGroups { get; set; } = new List<JourneyGroup>();
}
