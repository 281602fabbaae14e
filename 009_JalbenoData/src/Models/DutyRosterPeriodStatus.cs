/*
 * Names a status that duty roster periods can be in, using separate flags for closed, draft,
 * read-only, sick-close and released states, plus a caption for printing.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class DutyRosterPeriodStatus
{
    public int DutyRosterPeriodStatusId { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// Each state is its own boolean, so nothing here stops one status from setting several flags
    /// at once.
    /// </summary>
    public bool IsClosedStatus { get; set; }

    public bool IsDraftStatus { get; set; }

    public bool IsReadOnlyStatus { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public string PrintCaption { get; set; }

    public bool IsSickCloseStatus { get; set; }

    public bool IsReleasedStatus { get; set; }

    public virtual ICollection<DutyRosterPeriod> DutyRosterPeriods { get; set; } = new List<DutyRosterPeriod>();

    /// <summary>
    /// Two collections of the same workflow type, named after the FromStatus and ToStatus
    /// references on DutyRosterReleaseWorkflow; add a workflow to the side that matches the
    /// reference pointing here.
    /// </summary>
    public virtual ICollection<DutyRosterReleaseWorkflow> DutyRosterReleaseWorkflowFromStatuses { get; set; } = new List<DutyRosterReleaseWorkflow>();

    public virtual ICollection<DutyRosterReleaseWorkflow> DutyRosterReleaseWorkflowToStatuses { get; set; } = new List<DutyRosterReleaseWorkflow>();
}
