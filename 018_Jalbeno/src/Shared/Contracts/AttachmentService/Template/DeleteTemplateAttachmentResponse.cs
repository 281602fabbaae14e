using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Template
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class DeleteTemplateAttachmentResponse : AttachmentServiceResponse
    {
    }
}
