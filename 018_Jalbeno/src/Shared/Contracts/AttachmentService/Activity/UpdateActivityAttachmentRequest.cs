/*
 * Wraps a complete ActivityAttachment for a metadata update; new file content goes in the separate
 * data update request.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    [DataContract]
    public class UpdateActivityAttachmentRequest
    {
        [DataMember(Order = 1)]
        public ActivityAttachment ActivityAttachment { get; set; }
    }
}
