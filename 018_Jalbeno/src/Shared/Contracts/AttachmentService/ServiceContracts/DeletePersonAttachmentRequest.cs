using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    /// <summary>
    /// Names one person attachment by its id.
    /// </summary>
    [DataContract]
    public class DeletePersonAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int PersonAttachmentId { get; set; }
    }
}
