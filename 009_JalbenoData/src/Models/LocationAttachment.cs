/*
 * Links one Location to one Attachment, adding a note and a Sort value, and is exposed through the
 * two attachment interfaces it implements.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models
{
    public partial class LocationAttachment : IHasAttachmentAndAttachmentId, IHasAttachment
    {
        public int LocationAttachmentId { get; set; }
        public int LocationId { get; set; }
        /// <summary>
        /// Non-nullable, unlike DutyRosterPeriod.AttachmentId, so each row holds an attachment id.
        /// </summary>
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public int Sort { get; set; }
        public DateTime Lc { get; set; }
        public int Uc { get; set; }
        public DateTime Lm { get; set; }
        public int Um { get; set; }

        public virtual Attachment Attachment { get; set; }
        public virtual Location Location { get; set; }
    }
}
