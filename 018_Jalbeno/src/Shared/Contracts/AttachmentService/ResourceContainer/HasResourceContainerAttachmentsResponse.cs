/*
 * Reply contract answering the existence check with a single flag added to the shared attachment
 * service response.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceContainer
{
    /// <summary>
    /// Whether any attachment exists.
    /// </summary>
    [DataContract]
    public class HasResourceContainerAttachmentsResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public bool HasAttachments { get; set; }
    }
}
