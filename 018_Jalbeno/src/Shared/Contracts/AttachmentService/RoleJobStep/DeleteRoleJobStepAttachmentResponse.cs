using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.RoleJobStep
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteRoleJobStepAttachmentResponse : AttachmentServiceResponse
    {
    }
}
