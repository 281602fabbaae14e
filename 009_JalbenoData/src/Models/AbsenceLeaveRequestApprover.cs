/*
 * Records one approver entry for an absence leave request, tying an optional user and stage node
 * to a required person status, with a byte status and a note.
 */
namespace Jalbeno.Data.Models {

    public class AbsenceLeaveRequestApprover
    {
        public int AbsenceApproverId { get; set; }

        public int? UserId { get; set; }

        public Guid? StageNodeId { get; set; }

        public int PersonStatusId { get; set; }

        public string? Note { get; set; }

        public byte Status { get; set; }

        public DateTime Lc { get; set; }

        public DateTime Lm { get; set; }

        public int? Uc { get; set; }

        public int? Um { get; set; }

        /// <summary>
        /// This is a required navigation because PersonStatusId is non-nullable, while User follows
        /// the nullable UserId.
        /// </summary>
        public virtual PersonStatus PersonStatus { get; set; } = null!;

        public virtual User? User { get; set; }
    }
}
