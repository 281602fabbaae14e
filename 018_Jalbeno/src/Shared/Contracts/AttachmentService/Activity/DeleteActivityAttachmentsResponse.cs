using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteActivityAttachmentsResponse : AttachmentServiceResponse
    {
    }
}
