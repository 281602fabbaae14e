using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceObject
{
    /// <summary>
    /// The resourceobject attachment as it now stands.
    /// </summary>
    [DataContract]
    public class UpdateResourceObjectAttachmentDataResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public ResourceObjectAttachment ResourceObjectAttachment { get; set; }
    }
}
