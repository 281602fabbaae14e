using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    /// <summary>
    /// Reads the stored file of one person attachment.
    /// </summary>
    [DataContract]
    public class GetPersonAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int PersonAttachmentId { get; set; }
    }
}
