using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
    /// <summary>
    /// Sends changed attachment metadata; the file itself goes through the data request.
    /// </summary>
    [DataContract]
    public class UpdateResourceAttachmentRequest
    {
        [DataMember(Order = 1)]
        public ResourceAttachment ResourceAttachment { get; set; }
    }
}
