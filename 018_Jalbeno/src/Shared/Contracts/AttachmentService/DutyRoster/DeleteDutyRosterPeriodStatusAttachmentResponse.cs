using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.DutyRoster
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteDutyRosterPeriodStatusAttachmentResponse : AttachmentServiceResponse
    {
    }
}
