/*
 * Reply contract for a multi-object lookup, returning every resourceobject attachment found in one
 * flat array.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceObject
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetResourceObjectsAttachmentsResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public ResourceObjectAttachment[] ResourceObjectAttachments { get; set; }
    }
}
