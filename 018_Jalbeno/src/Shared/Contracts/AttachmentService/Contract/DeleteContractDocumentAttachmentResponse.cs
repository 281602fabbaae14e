using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteContractDocumentAttachmentResponse : AttachmentServiceResponse
    {
    }
}
