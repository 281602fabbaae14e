/*
 * Joins one attachment to one tour with a note and an int Sort, which is wider than the short Sort
 * of the other attachment rows; it implements the shared attachment interfaces.
 */
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models {

	public class TourAttachment : IHasAttachmentAndAttachmentId, IHasAttachment
	{
		public int TourAttachmentId { get; set; }

		public int TourId { get; set; }

		public int AttachmentId { get; set; }

		public string? Note { get; set; }

		public int Sort { get; set; }

		public DateTime Lc { get; set; }

		public int Uc { get; set; }

		public DateTime Lm { get; set; }

		public int Um { get; set; }

		public virtual Attachment Attachment { get; set; } = null!;

		public virtual Tour Tour { get; set; } = null!;
	}
}
