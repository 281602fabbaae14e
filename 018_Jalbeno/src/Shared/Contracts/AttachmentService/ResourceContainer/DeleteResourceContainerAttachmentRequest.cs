using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceContainer
{
    /// <summary>
    /// Names one resourcecontainer attachment by its id.
    /// </summary>
    [DataContract]
    public class DeleteResourceContainerAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int ResourceContainerAttachmentId { get; set; }
    }
}
