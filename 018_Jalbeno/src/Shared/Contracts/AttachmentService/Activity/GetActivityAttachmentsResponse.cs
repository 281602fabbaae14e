/*
 * Returns every activity attachment found, next to the base response's status.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetActivityAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Serialized after the base members Success and Message.
        /// </summary>
        [DataMember(Order = 1)]
        public ActivityAttachment[] ActivityAttachments { get; set; }
    }
}
