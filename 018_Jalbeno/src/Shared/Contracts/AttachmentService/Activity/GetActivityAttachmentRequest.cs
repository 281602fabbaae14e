/*
 * Selects a single activity attachment by its attachment id for retrieval.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    [DataContract]
    public class GetActivityAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int ActivityAttachmentId { get; set; }
    }
}
