/*
 * Joins one attachment to one resource object with a note and a short Sort value; it implements
 * the shared attachment interfaces so code working on any attachment row can handle it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models  {

	public class ResourceObjectAttachment : IHasAttachmentAndAttachmentId, IHasAttachment
	{
		public int ResourceObjectAttachmentId { get; set; }

		public int ResourceObjectId { get; set; }

		public int AttachmentId { get; set; }

		public string? Note { get; set; }

		public DateTime Lc { get; set; }

		public int Uc { get; set; }

		public DateTime Lm { get; set; }

		public int Um { get; set; }

		public short Sort { get; set; }

		public virtual Attachment Attachment { get; set; } = null!;

		public virtual ResourceObject ResourceObject { get; set; } = null!;
	}
}
