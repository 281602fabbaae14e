/*
 * Request contract naming a file, person and owner for a new person attachment; unlike the
 * resource add request, it carries no stream.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    /// <summary>
    /// Adds a file to a person.
    /// </summary>
    [DataContract]
    public class AddPersonAttachmentRequest
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }

        [DataMember(Order = 2)]
        public int PersonId { get; set; }

        [DataMember(Order = 3)]
        public int OwnerId { get; set; }
    }
}
