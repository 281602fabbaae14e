/*
 * Links an attachment to a contract document with a note and the Lc, Uc, Lm and Um fields. Unlike
 * most link classes, it has no sort order.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class ContractDocumentAttachment : IAttachmentMetadata
    {
        public int ContractDocumentId { get; set; }
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public System.DateTime Lc { get; set; }
        public int Uc { get; set; }
        public System.DateTime Lm { get; set; }
        public int Um { get; set; }

        public virtual Attachment Attachment { get; set; }

        /// <summary>
        /// Returns ContractDocumentId as the container key seen through IAttachmentMetadata.
        /// </summary>
        public int GetContainerId()
        {
            return ContractDocumentId;
        }
    }
}
