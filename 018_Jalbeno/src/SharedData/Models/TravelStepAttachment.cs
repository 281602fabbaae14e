/*
 * Links an attachment to a travel step with a note and the Lc, Uc, Lm and Um fields. It has no
 * sort order.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class TravelStepAttachment : IAttachmentMetadata
    {
        public int TravelStepId { get; set; }
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public System.DateTime Lc { get; set; }
        public int Uc { get; set; }
        public System.DateTime Lm { get; set; }
        public int Um { get; set; }

        public virtual Attachment Attachment { get; set; }

        /// <summary>
        /// Returns TravelStepId as the container key read through IAttachmentMetadata.
        /// </summary>
        public int GetContainerId()
        {
            return TravelStepId;
        }
    }
}
