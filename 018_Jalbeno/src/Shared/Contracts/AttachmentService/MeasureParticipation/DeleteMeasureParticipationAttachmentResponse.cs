using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureParticipation
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteMeasureParticipationAttachmentResponse : AttachmentServiceResponse
    {
    }
}
