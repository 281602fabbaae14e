using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Stage
{
    /// <summary>
    /// The stage attachment as it now stands.
    /// </summary>
    [DataContract]
    public class AddStageAttachmentResponse : AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public StageAttachment StageAttachment { get; set; }
    }
}
