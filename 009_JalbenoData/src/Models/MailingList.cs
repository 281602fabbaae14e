/*
 * Holds a bare key with Lm, Um, Lc and Uc, and gathers five collections of related rows:
 * department links, release workflows, contract and tour validation statuses, and templates.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class MailingList
{
    public int MailingListId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// All five lists start empty, so a new MailingList can be added to or iterated without a null
    /// check.
    /// </summary>
    public virtual ICollection<DepartmentMailingList> DepartmentMailingLists { get; set; } = new List<DepartmentMailingList>();

    public virtual ICollection<DutyRosterReleaseWorkflow> DutyRosterReleaseWorkflows { get; set; } = new List<DutyRosterReleaseWorkflow>();

    public virtual ICollection<PersContractValidationStatus> PersContractValidationStatuses { get; set; } = new List<PersContractValidationStatus>();

    public virtual ICollection<Template> Templates { get; set; } = new List<Template>();

    public virtual ICollection<TourValidationStatus> TourValidationStatuses { get; set; } = new List<TourValidationStatus>();
}
