using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Production
{
    /// <summary>
    /// Names one production attachment by its id.
    /// </summary>
    [DataContract]
    public class DeleteProductionAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int ProductionAttachmentId { get; set; }
    }
}
