/*
 * Links an attachment to a resource with its own row id, a note and a short sort order. Here Uc
 * and Um are nullable.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class ResourceAttachment : IAttachmentMetadata
    {
        public int ResourceAttachmentId { get; set; }
        public int ResourceId { get; set; }
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public System.DateTime Lm { get; set; }
        /// <summary>
        /// Um and Uc may be null here, unlike the int versions in ActivityAttachment, so code
        /// shared across link types must handle a missing value.
        /// </summary>
        public Nullable<int> Um { get; set; }
        public System.DateTime Lc { get; set; }
        public Nullable<int> Uc { get; set; }
        public short Sort { get; set; }

        public virtual Attachment Attachment { get; set; }
        /// <summary>
        /// Returns ResourceId as the container key read through IAttachmentMetadata.
        /// </summary>
        public int GetContainerId()
        {
            return ResourceId;
        }
    }
}
