/*
 * Selects the attachments of one activity by the activity id.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    [DataContract]
    public class GetActivityAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ActivityId { get; set; }
    }
}
