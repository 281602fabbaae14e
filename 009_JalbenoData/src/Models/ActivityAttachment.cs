using System;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models
{
    /// <summary>
    /// Attachments assigned to an activity.<br />
    /// ActivityAttachmentID (not needed except for debugging), AttachmentID, Note.<br />
    /// Note: The first registered attachment is displayed on the calendar view (except for generic activities created by technical jobs).
    /// </summary>
    public class ActivityAttachment : IHasAttachmentAndAttachmentId, IHasAttachment
    {
        public int ActivityAttachmentId { get; set; }

        public int ActivityId { get; set; }

        public int AttachmentId { get; set; }

        public string Note { get; set; }

        public int Sort { get; set; }

        public DateTime Lc { get; set; }

        /// <summary>
        /// Uc and Um are non-nullable here, so every attachment row needs a creating and a
        /// modifying user id. On Activity, by contrast, they may be null.
        /// </summary>
        public int Uc { get; set; }

        public DateTime Lm { get; set; }

        public int Um { get; set; }

        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Activity Activity { get; set; }

        public virtual Attachment Attachment { get; set; }
    }
}
