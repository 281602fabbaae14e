/*
 * Reply contract listing a resource's attachments as an array added to the shared attachment
 * service response.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetResourceAttachmentsResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public ResourceAttachment[] ResourceAttachments { get; set; }
    }
}
