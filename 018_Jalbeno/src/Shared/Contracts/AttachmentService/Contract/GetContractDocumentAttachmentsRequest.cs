/*
 * Selects the attachments of one contract document by the document id.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    [DataContract]
    public class GetContractDocumentAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ContractDocumentId { get; set; }
    }
}
