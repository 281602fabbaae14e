/*
 * Reply contract listing production attachments as an array, serialized after the members
 * inherited from the shared attachment service response.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Production
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetProductionAttachmentsResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public ProductionAttachment[] ProductionAttachments { get; set; }
    }
}
