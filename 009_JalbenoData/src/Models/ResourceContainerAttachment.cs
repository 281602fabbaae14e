/*
 * Joins one attachment to one resource container with a note, a short Sort value and an optional
 * category; it implements the shared attachment interfaces, like the other attachment rows.
 */
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models {

	public class ResourceContainerAttachment : IHasAttachmentAndAttachmentId, IHasAttachment
	{
		public int ResourceContainerAttachmentId { get; set; }

		public int ResourceContainerId { get; set; }

		public int AttachmentId { get; set; }

		public string? Note { get; set; }

		public DateTime Lm { get; set; }

		public int? Um { get; set; }

		public DateTime Lc { get; set; }

		public int? Uc { get; set; }

		public short Sort { get; set; }

		/// <summary>
		/// This is nullable, so an attachment may have no category, and
		/// ResourceContainerAttachmentsCategory then stays null.
		/// </summary>
		public int? ResourceContainerAttachmentsCategoryId { get; set; }

		public virtual Attachment Attachment { get; set; } = null!;

		public virtual ResourceContainer ResourceContainer { get; set; } = null!;

		public virtual ResourceContainerAttachmentsCategory? ResourceContainerAttachmentsCategory { get; set; }
	}
}
