using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    /// <summary>
    /// Reads a thumbnail of one person attachment, Size pixels wide.
    /// </summary>
    [DataContract]
    public class GetPersonAttachmentThumbnailDataRequest
    {
        [DataMember(Order = 1)]
        public int PersonAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public int Size { get; set; }

        [DataMember(Order = 3)]
        public bool Portrait { get; set; }
    }
}
