/*
 * Describes one step of a release model: a move from one period status to another, with an
 * optional user group id, optional mailing list and copy target, and flags for notifying the head
 * of department, asking for a comment and creating a PDF.
 */
using System;

namespace Jalbeno.Data.Models;

public class DutyRosterReleaseWorkflow
{
    public int DutyRosterReleaseWorkflowId { get; set; }

    public int DutyRosterReleaseModelId { get; set; }

    /// <summary>
    /// The related object for this id is exposed as UserGroup, typed User.
    /// </summary>
    public int? UserGroupId { get; set; }

    /// <summary>
    /// Both status ids are nullable, so a step may leave either end unset; the FromStatus and
    /// ToStatus objects then have nothing to refer to.
    /// </summary>
    public int? FromStatusId { get; set; }

    public int? ToStatusId { get; set; }

    public int? CopyDutyRosterTargetId { get; set; }

    public bool NotifyHeadOfDepartment { get; set; }

    public int? MailingListId { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public bool CommentRequest { get; set; }

    public bool CreatePdf { get; set; }

    public virtual DutyRosterType CopyDutyRosterTarget { get; set; }

    public virtual DutyRosterReleaseModel DutyRosterReleaseModel { get; set; }

    public virtual DutyRosterPeriodStatus FromStatus { get; set; }

    public virtual MailingList MailingList { get; set; }

    public virtual DutyRosterPeriodStatus ToStatus { get; set; }

    public virtual User UserGroup { get; set; }
}
