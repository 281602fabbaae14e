/*
 * Data contract that adds the file content of a tour attachment to the shared response members.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Tour
{
    /// <summary>
    /// The file bytes read.
    /// </summary>
    [DataContract]
    public class GetTourAttachmentDataResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// This byte array holds the whole file, not a stream.
        /// </summary>
        [DataMember(Order = 1)]
        public byte[] Stream { get; set; }
    }
}
