using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureType
{
    /// <summary>
    /// The measuretype attachment as it now stands.
    /// </summary>
    [DataContract]
    public class GetMeasureTypeAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public MeasureTypeAttachment MeasureTypeAttachment { get; set; }
    }
}
