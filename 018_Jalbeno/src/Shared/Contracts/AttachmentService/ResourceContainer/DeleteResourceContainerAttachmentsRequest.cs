using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceContainer
{
    /// <summary>
    /// Names the resourcecontainer whose attachments are meant.
    /// </summary>
    [DataContract]
    public class DeleteResourceContainerAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ResourceContainerId { get; set; }
    }
}
