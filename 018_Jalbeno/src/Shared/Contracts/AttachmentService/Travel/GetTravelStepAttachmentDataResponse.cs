/*
 * Data contract that adds the file content of a travel step attachment to the shared response
 * members.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Travel
{
    /// <summary>
    /// The file bytes read.
    /// </summary>
    [DataContract]
    public class GetTravelStepAttachmentDataResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// This byte array holds the whole file, not a stream.
        /// </summary>
        [DataMember(Order = 1)]
        public byte[] Stream { get; set; }
    }
}
