using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Tour
{
    /// <summary>
    /// The tour attachment as it now stands.
    /// </summary>
    [DataContract]
    public class UpdateTourAttachmentDataResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public TourAttachment TourAttachment { get; set; }
    }
}
