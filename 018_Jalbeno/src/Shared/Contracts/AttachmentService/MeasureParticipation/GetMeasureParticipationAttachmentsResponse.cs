/*
 * Returns every measure participation attachment found, next to the base response's status fields.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureParticipation
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetMeasureParticipationAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Serialized after the base members Success and Message.
        /// </summary>
        [DataMember(Order = 1)]
        public MeasureParticipationAttachment[] MeasureParticipationAttachments { get; set; }
    }
}
