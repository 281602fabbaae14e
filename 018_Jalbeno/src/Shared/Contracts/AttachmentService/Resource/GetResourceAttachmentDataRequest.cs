using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
    /// <summary>
    /// Reads the stored file of one resource attachment; a null bound means the file start or end.
    /// </summary>
    [DataContract]
    public class GetResourceAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int ResourceAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public long? RangeFrom { get; set; }

        [DataMember(Order = 3)]
        public long? RangeTo { get; set; }
    }
}
