using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
    /// <summary>
    /// Names one resource attachment by its id.
    /// </summary>
    [DataContract]
    public class GetResourceAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int ResourceAttachmentId { get; set; }
    }
}
