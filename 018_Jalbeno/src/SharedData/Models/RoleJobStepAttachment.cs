/*
 * Links an attachment to a role job step with a note, a short sort order, and nullable Uc and Um
 * alongside Lc and Lm.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class RoleJobStepAttachment : IAttachmentMetadata
    {
        public int RoleJobStepId { get; set; }
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public System.DateTime Lm { get; set; }
        public Nullable<int> Um { get; set; }
        public System.DateTime Lc { get; set; }
        public Nullable<int> Uc { get; set; }
        public short Sort { get; set; }

        public virtual Attachment Attachment { get; set; }
        /// <summary>
        /// Returns RoleJobStepId as the container key read through IAttachmentMetadata.
        /// </summary>
        public int GetContainerId()
        {
            return RoleJobStepId;
        }
    }
}
