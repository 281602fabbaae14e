using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteResourceAttachmentsResponse : AttachmentServiceResponse
    {
    }
}
