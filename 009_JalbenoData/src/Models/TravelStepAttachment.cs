/*
 * Joins one attachment to one travel step with a note and implements the shared attachment
 * interfaces; unlike the other attachment rows, it has no Sort value.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models {

	public class TravelStepAttachment : IHasAttachmentAndAttachmentId, IHasAttachment
	{
		public int TravelStepAttachmentsId { get; set; }

		public int TravelStepId { get; set; }

		public int AttachmentId { get; set; }

		public string? Note { get; set; }

		public DateTime Lc { get; set; }

		public int Uc { get; set; }

		public DateTime Lm { get; set; }

		public int Um { get; set; }

		public virtual Attachment Attachment { get; set; } = null!;

		public virtual TravelStep TravelStep { get; set; } = null!;
	}
}
