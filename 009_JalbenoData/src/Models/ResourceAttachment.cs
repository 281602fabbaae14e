/*
 * Joins one attachment to one resource with a note and a short Sort value; it implements the
 * shared attachment interfaces so generic attachment code can handle it.
 */
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models {

	public class ResourceAttachment : IHasAttachmentAndAttachmentId, IHasAttachment
	{
		public int ResourceAttachmentId { get; set; }

		public int ResourceId { get; set; }

		public int AttachmentId { get; set; }

		public string? Note { get; set; }

		public DateTime Lm { get; set; }

		public int? Um { get; set; }

		public DateTime Lc { get; set; }

		public int? Uc { get; set; }

		public short Sort { get; set; }

		public virtual Attachment Attachment { get; set; } = null!;

		public virtual Resource Resource { get; set; } = null!;
	}
}
