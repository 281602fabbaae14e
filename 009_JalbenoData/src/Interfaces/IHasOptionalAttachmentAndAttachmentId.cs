using Jalbeno.Data.Models;

namespace Jalbeno.Data.Interfaces
{
    /// <summary>
    /// Interface for objects that have an optional attachment and attachment ID.
    /// </summary>
    public interface IHasOptionalAttachmentAndAttachmentId
    {
        /// <summary>
        /// Gets or sets the attachment.
        /// </summary>
        public Attachment Attachment { get; set; }
        /// <summary>
        /// Gets or sets the attachment ID.
        /// </summary>
        public int? AttachmentId { get; set; }
    }
}
