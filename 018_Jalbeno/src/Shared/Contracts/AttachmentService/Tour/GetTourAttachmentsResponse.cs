/*
 * Data contract that adds an array of tour attachments to the members of the shared attachment
 * response.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Tour
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetTourAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Inherited data members are serialized before this one.
        /// </summary>
        [DataMember(Order = 1)]
        public TourAttachment[] TourAttachments { get; set; }
    }
}
