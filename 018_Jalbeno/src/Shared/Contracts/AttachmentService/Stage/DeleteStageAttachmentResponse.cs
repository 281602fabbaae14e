using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Stage
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteStageAttachmentResponse : AttachmentServiceResponse
    {
    }
}
