/*
 * Reply contract listing resourcecontainer attachments as an array that is serialized after the
 * shared attachment service response members.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceContainer
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetResourceContainerAttachmentsResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public ResourceContainerAttachment[] ResourceContainerAttachments { get; set; }
    }
}
