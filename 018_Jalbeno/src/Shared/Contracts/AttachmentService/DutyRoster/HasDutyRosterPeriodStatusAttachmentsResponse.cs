/*
 * Answers an existence check for duty roster period status attachments, next to the base status.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.DutyRoster
{
    /// <summary>
    /// Whether any attachment exists.
    /// </summary>
    [DataContract]
    public class HasDutyRosterPeriodStatusAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Serialized after the base members Success and Message.
        /// </summary>
        [DataMember(Order = 1)]
        public bool HasAttachments { get; set; }
    }
}
