using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceContainer
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteResourceContainerAttachmentsResponse : AttachmentServiceResponse
    {
    }
}
