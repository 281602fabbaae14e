/*
 * Answers an existence check for measure type attachments, next to the base response's status.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureType
{
    /// <summary>
    /// Whether any attachment exists.
    /// </summary>
    [DataContract]
    public class HasMeasureTypeAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Serialized after the base members Success and Message.
        /// </summary>
        [DataMember(Order = 1)]
        public bool HasAttachments { get; set; }
    }
}
