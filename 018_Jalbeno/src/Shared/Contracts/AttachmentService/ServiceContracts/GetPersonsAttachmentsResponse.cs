/*
 * Data contract that adds an array of person attachments to the members of the shared attachment
 * response.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    /// <summary>
    /// The attachments found.
    /// </summary>
    [DataContract]
    public class GetPersonsAttachmentsResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Inherited data members are serialized before this one.
        /// </summary>
        [DataMember(Order = 1)]
        public PersonAttachment[] PersonAttachments { get; set; }
    }
}
