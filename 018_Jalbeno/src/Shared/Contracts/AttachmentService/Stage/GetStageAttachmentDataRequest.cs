/*
 * Carries, as a data contract, a stage attachment id and two nullable range bounds for requesting
 * that attachment's data.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.Stage
{
    [DataContract]
    public class GetStageAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int StageAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public long? RangeFrom { get; set; }

        [DataMember(Order = 3)]
        public long? RangeTo { get; set; }
    }
}
