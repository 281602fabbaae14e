/*
 * Answers an existence check for measure participation attachments, next to the base response's
 * status.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureParticipation
{
    /// <summary>
    /// Whether any attachment exists.
    /// </summary>
    [DataContract]
    public class HasMeasureParticipationAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Serialized after the base members Success and Message.
        /// </summary>
        [DataMember(Order = 1)]
        public bool HasAttachments { get; set; }
    }
}
