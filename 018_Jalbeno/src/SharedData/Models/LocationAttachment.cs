/*
 * Links an attachment to a location. It has its own LocationAttachmentId, a note, a sort order and
 * the Lc, Uc, Lm and Um fields.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class LocationAttachment : IAttachmentMetadata
    {
        public int LocationAttachmentId { get; set; }
        public int LocationId { get; set; }
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public int Sort { get; set; }
        public System.DateTime Lc { get; set; }
        public int Uc { get; set; }
        public System.DateTime Lm { get; set; }
        public int Um { get; set; }

        public virtual Attachment Attachment { get; set; }

        /// <summary>
        /// Returns LocationId, not LocationAttachmentId, as the container key, so generic code
        /// groups these rows by location.
        /// </summary>
        public int GetContainerId()
        {
            return LocationId;
        }
    }
}
