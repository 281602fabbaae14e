using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    /// <summary>
    /// The contractdocument attachment as it now stands.
    /// </summary>
    [DataContract]
    public class UpdateContractDocumentAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public ContractDocumentAttachment ContractDocumentAttachment { get; set; }
    }
}
