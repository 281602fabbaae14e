/*
 * Links an attachment to a resource container with its own row id, a note, a short sort order,
 * nullable Uc and Um, an optional category id and an optional resource object container id.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class ResourceContainerAttachment : IAttachmentMetadata
    {
        public int ResourceContainerAttachmentId { get; set; }
        public int ResourceContainerId { get; set; }
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public System.DateTime Lm { get; set; }
        public Nullable<int> Um { get; set; }
        public System.DateTime Lc { get; set; }
        public Nullable<int> Uc { get; set; }
        public short Sort { get; set; }
        public Nullable<int> ResourceContainerAttachmentsCategoryId { get; set; }
        public Nullable<int> ResourceObjectContainerId { get; set; }

        public virtual Attachment Attachment { get; set; }
        /// <summary>
        /// Returns ResourceContainerId, not ResourceObjectContainerId, as the container key, so
        /// rows group by resource container even when the optional id is set.
        /// </summary>
        public int GetContainerId()
        {
            return ResourceContainerId;
        }
    }
}
