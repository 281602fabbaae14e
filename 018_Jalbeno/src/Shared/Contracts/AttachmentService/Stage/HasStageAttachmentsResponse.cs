/*
 * Data contract that answers whether stage attachments exist, beside the shared response members.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Stage
{
    /// <summary>
    /// Whether any attachment exists.
    /// </summary>
    [DataContract]
    public class HasStageAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// False when left unset, because bool defaults to false.
        /// </summary>
        [DataMember(Order = 1)]
        public bool HasAttachments { get; set; }
    }
}
