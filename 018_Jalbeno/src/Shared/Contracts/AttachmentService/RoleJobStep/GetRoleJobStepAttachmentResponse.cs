using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.RoleJobStep
{
    /// <summary>
    /// The rolejobstep attachment as it now stands.
    /// </summary>
    [DataContract]
    public class GetRoleJobStepAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public RoleJobStepAttachment RoleJobStepAttachment { get; set; }
    }
}
