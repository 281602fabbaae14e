using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Tour
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteTourAttachmentResponse : AttachmentServiceResponse
    {
    }
}
