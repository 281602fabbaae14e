using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    /// <summary>
    /// The person attachment as it now stands.
    /// </summary>
    [DataContract]
    public class AddPersonAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public PersonAttachment PersonAttachment { get; set; }
    }
}
