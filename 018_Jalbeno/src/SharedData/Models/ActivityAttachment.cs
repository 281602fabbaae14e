/*
 * Links an attachment to an activity with a note, a sort order and the Lc, Uc, Lm and Um fields.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class ActivityAttachment : IAttachmentMetadata
    {
        public int ActivityId { get; set; }
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public int Sort { get; set; }
        public System.DateTime Lc { get; set; }
        public int Uc { get; set; }
        public System.DateTime Lm { get; set; }
        public int Um { get; set; }

        public virtual Attachment Attachment { get; set; }

        /// <summary>
        /// Returns ActivityId as the container key that generic code reads through
        /// IAttachmentMetadata.
        /// </summary>
        public int GetContainerId()
        {
            return ActivityId;
        }
    }
}
