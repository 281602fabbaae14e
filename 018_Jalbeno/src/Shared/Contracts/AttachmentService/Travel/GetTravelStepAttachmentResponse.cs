using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Travel
{
    /// <summary>
    /// The travelstep attachment as it now stands.
    /// </summary>
    [DataContract]
    public class GetTravelStepAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public TravelStepAttachment TravelStepAttachment { get; set; }
    }
}
