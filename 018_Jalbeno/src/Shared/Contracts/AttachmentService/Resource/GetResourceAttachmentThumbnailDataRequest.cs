using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
    /// <summary>
    /// Reads a thumbnail of one resource attachment, Size pixels wide.
    /// </summary>
    [DataContract]
    public class GetResourceAttachmentThumbnailDataRequest
    {
        [DataMember(Order = 1)]
        public int ResourceAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public int Size { get; set; }
    }
}
