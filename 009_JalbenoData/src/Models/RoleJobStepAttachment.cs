/*
 * Joins one attachment to one role job step with a note and a short Sort value; it implements the
 * shared attachment interfaces used by the other attachment rows.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models {

	public class RoleJobStepAttachment : IHasAttachmentAndAttachmentId, IHasAttachment
	{
		public int RoleJobStepAttachmentId { get; set; }

		public int RoleJobStepId { get; set; }

		public int AttachmentId { get; set; }

		public string? Note { get; set; }

		public DateTime Lm { get; set; }

		public int? Um { get; set; }

		public DateTime Lc { get; set; }

		public int? Uc { get; set; }

		public short Sort { get; set; }

		public virtual Attachment Attachment { get; set; } = null!;

		public virtual RoleJobStep RoleJobStep { get; set; } = null!;
	}
}
