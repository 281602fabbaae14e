using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Production
{
    /// <summary>
    /// Sends changed attachment metadata; the file itself goes through the data request.
    /// </summary>
    [DataContract]
    public class UpdateProductionAttachmentRequest
    {
        [DataMember(Order = 1)]
        public ProductionAttachment ProductionAttachment { get; set; }
    }
}
