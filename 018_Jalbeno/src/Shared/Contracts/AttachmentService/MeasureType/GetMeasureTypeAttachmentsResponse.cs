/*
 * Returns every measure type attachment found, next to the base response's status.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureType
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetMeasureTypeAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Serialized after the base members Success and Message.
        /// </summary>
        [DataMember(Order = 1)]
        public MeasureTypeAttachment[] MeasureTypeAttachments { get; set; }
    }
}
