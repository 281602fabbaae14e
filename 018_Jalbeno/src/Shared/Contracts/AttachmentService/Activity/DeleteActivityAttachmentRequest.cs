/*
 * Identifies a single activity attachment to delete by its attachment id.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    [DataContract]
    public class DeleteActivityAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int ActivityAttachmentId { get; set; }
    }
}
