/*
 * Data contract that answers whether tour attachments exist, beside the shared response members.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Tour
{
    /// <summary>
    /// Whether any attachment exists.
    /// </summary>
    [DataContract]
    public class HasTourAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// False when left unset, because bool defaults to false.
        /// </summary>
        [DataMember(Order = 1)]
        public bool HasAttachments { get; set; }
    }
}
