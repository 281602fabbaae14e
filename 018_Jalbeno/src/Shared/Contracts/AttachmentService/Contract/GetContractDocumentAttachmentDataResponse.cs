/*
 * Returns a contract document attachment's stored file content next to the base response's status.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    /// <summary>
    /// The file bytes read.
    /// </summary>
    [DataContract]
    public class GetContractDocumentAttachmentDataResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Serialized after the base members Success and Message.
        /// </summary>
        [DataMember(Order = 1)]
        public byte[] Stream { get; set; }
    }
}
