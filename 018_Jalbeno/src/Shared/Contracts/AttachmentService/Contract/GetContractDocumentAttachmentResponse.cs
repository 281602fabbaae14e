using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    /// <summary>
    /// The contractdocument attachment as it now stands.
    /// </summary>
    [DataContract]
    public class GetContractDocumentAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public ContractDocumentAttachment ContractDocumentAttachment { get; set; }
    }
}
