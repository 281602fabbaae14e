/*
 * Links an attachment to a production with its own row id, a note, a sort order, an owner group,
 * an optional category id, and the Lc, Uc, Lm and Um fields.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class ProductionAttachment : IAttachmentMetadata
    {
        public int ProductionAttachmentsId { get; set; }
        public int ProductionId { get; set; }
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public int Sort { get; set; }
        public System.DateTime Lc { get; set; }
        public int Uc { get; set; }
        public System.DateTime Lm { get; set; }
        public int Um { get; set; }
        public int OwnerGroupId { get; set; }
        public Nullable<int> ProductionAttachmentCategoryId { get; set; }

        public virtual Attachment Attachment { get; set; }

        /// <summary>
        /// Returns ProductionId, not ProductionAttachmentsId, as the container key read through
        /// IAttachmentMetadata.
        /// </summary>
        public int GetContainerId()
        {
            return ProductionId;
        }
    }
}
