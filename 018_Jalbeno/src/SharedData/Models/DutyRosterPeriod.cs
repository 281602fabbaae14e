/*
 * Duty roster period for a department, with a status id, a comment and an inactive flag.
 * AttachmentId may be null, and implementing IHasOptionalAttachment lets it share handling with
 * Template.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class DutyRosterPeriod : IHasOptionalAttachment
    {
        public int DutyRosterPeriodId { get; set; }
        public int DepartmentId { get; set; }
        public int DutyRosterPeriodStatusId { get; set; }
        public int Uc { get; set; }
        public int Um { get; set; }
        public string Comment { get; set; }
        public bool IsInactive { get; set; }
        public Nullable<int> AttachmentId { get; set; }

        public virtual Attachment Attachment { get; set; }
    }
}
