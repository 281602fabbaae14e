using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Template
{
    /// <summary>
    /// The template attachment as it now stands.
    /// </summary>
    [DataContract]
    public class UpdateTemplateAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public TemplateAttachment TemplateAttachment { get; set; }
    }
}
