/*
 * Reply contract carrying the read file bytes as one whole in-memory array, despite the member's
 * name.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
    /// <summary>
    /// The file bytes read.
    /// </summary>
    [DataContract]
    public class GetResourceAttachmentDataResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public byte[] Stream { get; set; }
    }
}
