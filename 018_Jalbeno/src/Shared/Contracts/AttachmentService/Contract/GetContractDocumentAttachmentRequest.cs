/*
 * Selects one contract document attachment by its attachment id for retrieval.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    [DataContract]
    public class GetContractDocumentAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int ContractDocumentAttachmentId { get; set; }
    }
}
