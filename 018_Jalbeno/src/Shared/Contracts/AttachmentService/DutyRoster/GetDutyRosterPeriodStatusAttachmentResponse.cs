using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.DutyRoster
{
    /// <summary>
    /// The dutyrosterperiodstatus attachment as it now stands.
    /// </summary>
    [DataContract]
    public class GetDutyRosterPeriodStatusAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public DutyRosterPeriodStatusAttachment DutyRosterPeriodStatusAttachment { get; set; }
    }
}
