/*
 * Asks about one activity, identified by its activity id, rather than about a single attachment.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    [DataContract]
    public class HasActivityAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ActivityId { get; set; }
    }
}
