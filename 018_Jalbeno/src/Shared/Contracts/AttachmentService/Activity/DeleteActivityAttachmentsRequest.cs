/*
 * Names an activity by its id, unlike the single delete, which names one attachment.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    [DataContract]
    public class DeleteActivityAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ActivityId { get; set; }
    }
}
