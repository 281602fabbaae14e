using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Production
{
    /// <summary>
    /// Reads the stored file of one production attachment; a null bound means the file start or end.
    /// </summary>
    [DataContract]
    public class GetProductionAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int ProductionAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public long? RangeFrom { get; set; }

        [DataMember(Order = 3)]
        public long? RangeTo { get; set; }
    }
}
