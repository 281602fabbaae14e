using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
    /// <summary>
    /// The resource attachment as it now stands.
    /// </summary>
    [DataContract]
    public class GetResourceAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public ResourceAttachment ResourceAttachment { get; set; }
    }
}
