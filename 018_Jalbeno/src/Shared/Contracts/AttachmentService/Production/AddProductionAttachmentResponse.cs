using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Production
{
    /// <summary>
    /// The production attachment as it now stands.
    /// </summary>
    [DataContract]
    public class AddProductionAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public ProductionAttachment ProductionAttachment { get; set; }
    }
}
