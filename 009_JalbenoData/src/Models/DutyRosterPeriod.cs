/*
 * Describes a department's roster period from Start to End, with a status, a comment, an optional
 * attachment and an inactive flag.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalbeno.Data.Models
{
    public partial class DutyRosterPeriod : Jalbeno.Data.Interfaces.IHasOptionalAttachmentAndAttachmentId
    {
        /// <summary>
        /// Built fresh from Start and End on every read and ignored by the database mapping, so it
        /// cannot drift from the stored dates.
        /// </summary>
        [NotMapped]
        public DateOnlyPeriod Period => new DateOnlyPeriod(this.Start, this.End);

        public int DutyRosterPeriodId { get; set; }
        public int DepartmentId { get; set; }
        public DateOnly Start { get; set; }
        public DateOnly End { get; set; }
        public int DutyRosterPeriodStatusId { get; set; }
        public DateTime Lc { get; set; }
        public int Uc { get; set; }
        public DateTime Lm { get; set; }
        public int Um { get; set; }
        public string Comment { get; set; }
        public bool IsInactive { get; set; }
        /// <summary>
        /// Nullable, so a period may have no attachment.
        /// </summary>
        public int? AttachmentId { get; set; }

        public virtual Attachment Attachment { get; set; }
        public virtual Department Department { get; set; }
        public virtual DutyRosterPeriodStatus DutyRosterPeriodStatus { get; set; }
    }
}
