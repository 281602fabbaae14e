/*
 * Reply contract holding the read rolejobstep attachment bytes as one complete in-memory array.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.RoleJobStep
{
    /// <summary>
    /// The file bytes read.
    /// </summary>
    [DataContract]
    public class GetRoleJobStepAttachmentDataResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public byte[] Stream { get; set; }
    }
}
