/*
 * Returns every contract document attachment found, next to the base response's status.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetContractDocumentAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Serialized after the base members Success and Message.
        /// </summary>
        [DataMember(Order = 1)]
        public ContractDocumentAttachment[] ContractDocumentAttachments { get; set; }
    }
}
