using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceContainer
{
    /// <summary>
    /// Sends changed attachment metadata; the file itself goes through the data request.
    /// </summary>
    [DataContract]
    public class UpdateResourceContainerAttachmentRequest
    {
        [DataMember(Order = 1)]
        public ResourceContainerAttachment ResourceContainerAttachment { get; set; }
    }
}
