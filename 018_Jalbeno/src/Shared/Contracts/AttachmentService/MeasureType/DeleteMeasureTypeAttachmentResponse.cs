using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureType
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteMeasureTypeAttachmentResponse : AttachmentServiceResponse
    {
    }
}
