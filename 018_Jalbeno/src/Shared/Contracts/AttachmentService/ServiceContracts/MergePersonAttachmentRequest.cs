using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    /// <summary>
    /// Moves the attachments of NotMergedPersonId over to PersonId when two persons are merged.
    /// </summary>
    [DataContract]
    public class MergePersonAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int PersonId { get; set; }

        [DataMember(Order = 2)]
        public int NotMergedPersonId { get; set; }
    }
}
