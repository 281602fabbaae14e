/*
 * Reply contract carrying the read person attachment bytes as one whole in-memory array.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    /// <summary>
    /// The file bytes read.
    /// </summary>
    [DataContract]
    public class GetPersonAttachmentDataResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public byte[] Stream { get; set; }
    }
}
