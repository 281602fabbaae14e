using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureParticipation
{
    /// <summary>
    /// The measureparticipation attachment as it now stands.
    /// </summary>
    [DataContract]
    public class UpdateMeasureParticipationAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public MeasureParticipationAttachment MeasureParticipationAttachment { get; set; }
    }
}
