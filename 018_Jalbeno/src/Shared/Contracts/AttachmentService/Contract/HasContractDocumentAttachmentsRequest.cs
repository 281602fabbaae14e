/*
 * Asks about one contract document, identified by its id, not about a single attachment.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    [DataContract]
    public class HasContractDocumentAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ContractDocumentId { get; set; }
    }
}
