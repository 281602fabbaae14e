/*
 * Links one MeasureParticipation to one Attachment with a note and a Sort value;
 * MeasureParticipation.GetAttachments hands out rows of this type.
 */
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models
{
    public partial class MeasureParticipationAttachment : IHasAttachmentAndAttachmentId
    {
        public int MeasureParticipationAttachmentId { get; set; }
        public int MeasureParticipationId { get; set; }
        /// <summary>
        /// Non-nullable, so every row holds an attachment id.
        /// </summary>
        public int AttachmentId { get; set; }
        public string Note { get; set; }
        public int Sort { get; set; }
        public DateTime Lc { get; set; }
        public int Uc { get; set; }
        public DateTime Lm { get; set; }
        public int Um { get; set; }

        public virtual Attachment Attachment { get; set; }
        public virtual MeasureParticipation MeasureParticipation { get; set; }
    }
}
