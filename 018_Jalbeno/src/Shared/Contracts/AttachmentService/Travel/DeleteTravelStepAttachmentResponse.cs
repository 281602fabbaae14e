using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Travel
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteTravelStepAttachmentResponse : AttachmentServiceResponse
    {
    }
}
