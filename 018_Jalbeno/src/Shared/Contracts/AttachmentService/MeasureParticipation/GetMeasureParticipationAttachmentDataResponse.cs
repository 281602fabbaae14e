/*
 * Returns a measure participation attachment's stored file content next to the base response's
 * status.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureParticipation
{
    /// <summary>
    /// The file bytes read.
    /// </summary>
    [DataContract]
    public class GetMeasureParticipationAttachmentDataResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Serialized after the base members Success and Message.
        /// </summary>
        [DataMember(Order = 1)]
        public byte[] Stream { get; set; }
    }
}
