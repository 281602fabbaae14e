/*
 * Data contract that adds an array of travel step attachments to the members of the shared
 * attachment response.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Travel
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetTravelStepAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Inherited data members are serialized before this one.
        /// </summary>
        [DataMember(Order = 1)]
        public TravelStepAttachment[] TravelStepAttachments { get; set; }
    }
}
