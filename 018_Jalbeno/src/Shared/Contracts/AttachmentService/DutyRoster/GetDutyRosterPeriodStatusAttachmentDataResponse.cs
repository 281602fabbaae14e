/*
 * Returns a duty roster period status attachment's stored file content next to the base response's
 * status.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.DutyRoster
{
    /// <summary>
    /// The file bytes read.
    /// </summary>
    [DataContract]
    public class GetDutyRosterPeriodStatusAttachmentDataResponse : AttachmentServiceResponse
    {
        /// <summary>
        /// Serialized after the base members Success and Message.
        /// </summary>
        [DataMember(Order = 1)]
        public byte[] Stream { get; set; }
    }
}
