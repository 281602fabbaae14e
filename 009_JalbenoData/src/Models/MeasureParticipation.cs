/*
 * Records a person's participation in a measure type on a given date, with an optional cast,
 * agreement details and attached files reached through GetAttachments.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models
{
    public partial class MeasureParticipation : IHasGetAttachments<MeasureParticipationAttachment>
    {
        /// <summary>
        /// Returns the navigation collection itself rather than a copy, so callers see later
        /// additions. On a new instance it is the empty list set below.
        /// </summary>
        public IEnumerable<MeasureParticipationAttachment> GetAttachments()
        {
            return this.MeasureParticipationAttachments;
        }

        public int MeasureParticipationId { get; set; }
        public int MeasureTypeId { get; set; }
        public int PersonId { get; set; }
        public DateOnly ParticipationDate { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public int? CastId { get; set; }
        public DateTime Lm { get; set; }
        public int? Um { get; set; }
        public DateTime Lc { get; set; }
        public int? Uc { get; set; }
        public bool HasAgreement { get; set; }
        /// <summary>
        /// Nullable and independent of HasAgreement; nothing in this class ties the two together.
        /// </summary>
        public DateOnly? AgreementDate { get; set; }
        public string AgreementText { get; set; }
        public string Lecturer { get; set; }

        public virtual Cast Cast { get; set; }
        public virtual MeasureType MeasureType { get; set; }
        public virtual Person Person { get; set; }
        public virtual ICollection<MeasureParticipationAttachment> MeasureParticipationAttachments { get; set; } = new List<MeasureParticipationAttachment>();
    }
}
