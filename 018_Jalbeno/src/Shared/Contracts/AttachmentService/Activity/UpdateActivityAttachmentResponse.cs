using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    /// <summary>
    /// The activity attachment as it now stands.
    /// </summary>
    [DataContract]
    public class UpdateActivityAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public ActivityAttachment ActivityAttachment { get; set; }
    }
}
