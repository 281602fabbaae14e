using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
    /// <summary>
    /// Names the resource whose attachments are meant.
    /// </summary>
    [DataContract]
    public class DeleteResourceAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ResourceId { get; set; }
    }
}
