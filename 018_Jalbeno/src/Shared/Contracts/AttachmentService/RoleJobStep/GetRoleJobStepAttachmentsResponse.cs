/*
 * Reply contract listing rolejobstep attachments as an array that is serialized after the shared
 * attachment service response members.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.RoleJobStep
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetRoleJobStepAttachmentsResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public RoleJobStepAttachment[] RoleJobStepAttachments { get; set; }
    }
}
