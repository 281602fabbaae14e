/*
 * Data contract that adds an array of stage attachments to the members of the shared attachment
 * response.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Stage
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetStageAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Inherited data members are serialized before this one.
        /// </summary>
        [DataMember(Order = 1)]
        public StageAttachment[] StageAttachments { get; set; }
    }
}
