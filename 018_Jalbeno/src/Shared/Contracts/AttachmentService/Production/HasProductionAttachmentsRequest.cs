using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Production
{
    /// <summary>
    /// Names the production whose attachments are meant.
    /// </summary>
    [DataContract]
    public class HasProductionAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ProductionId { get; set; }
    }
}
