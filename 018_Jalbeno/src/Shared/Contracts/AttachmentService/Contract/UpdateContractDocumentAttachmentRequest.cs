/*
 * Wraps a complete ContractDocumentAttachment for a metadata update, separate from the content
 * update request.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    [DataContract]
    public class UpdateContractDocumentAttachmentRequest
    {
        [DataMember(Order = 1)]
        public ContractDocumentAttachment ContractDocumentAttachment { get; set; }
    }
}
