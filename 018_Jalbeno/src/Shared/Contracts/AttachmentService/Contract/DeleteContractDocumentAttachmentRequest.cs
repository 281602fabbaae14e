/*
 * Identifies a single contract document attachment to delete by its attachment id.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    [DataContract]
    public class DeleteContractDocumentAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int ContractDocumentAttachmentId { get; set; }
    }
}
