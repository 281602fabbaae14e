/*
 * Reply contract holding the read resourcecontainer attachment bytes as a complete in-memory
 * array, not as a stream object.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceContainer
{
    /// <summary>
    /// The file bytes read.
    /// </summary>
    [DataContract]
    public class GetResourceContainerAttachmentDataResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public byte[] Stream { get; set; }
    }
}
