/*
 * Data contract that answers whether template attachments exist, beside the shared response
 * members.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Template
{
    /// <summary>
    /// Whether any attachment exists.
    /// </summary>
    [DataContract]
    public class HasTemplateAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// False when left unset, because bool defaults to false.
        /// </summary>
        [DataMember(Order = 1)]
        public bool HasAttachments { get; set; }
    }
}
