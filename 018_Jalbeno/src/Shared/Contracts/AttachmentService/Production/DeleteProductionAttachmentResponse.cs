using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Production
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteProductionAttachmentResponse : AttachmentServiceResponse
    {
    }
}
