using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceContainer
{
    /// <summary>
    /// The resourcecontainer attachment as it now stands.
    /// </summary>
    [DataContract]
    public class UpdateResourceContainerAttachmentDataResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public ResourceContainerAttachment ResourceContainerAttachment { get; set; }
    }
}
