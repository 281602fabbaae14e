using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    /// <summary>
    /// Sends changed attachment metadata; the file itself goes through the data request.
    /// </summary>
    [DataContract]
    public class UpdatePersonAttachmentRequest
    {
        [DataMember(Order = 1)]
        public PersonAttachment PersonAttachment { get; set; }
    }
}
