/*
 * Links an attachment to a resource object with its own row id, a note, a short sort order and the
 * int Lc, Uc, Lm and Um fields.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class ResourceObjectAttachment : IAttachmentMetadata
    {
        public int ResourceObjectAttachmentId { get; set; }
        public int ResourceObjectId { get; set; }
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public System.DateTime Lc { get; set; }
        public int Uc { get; set; }
        public System.DateTime Lm { get; set; }
        public int Um { get; set; }
        public short Sort { get; set; }

        public virtual Attachment Attachment { get; set; }

        /// <summary>
        /// Returns ResourceObjectId, not ResourceObjectAttachmentId, as the container key read
        /// through IAttachmentMetadata.
        /// </summary>
        public int GetContainerId()
        {
            return ResourceObjectId;
        }
    }
}
