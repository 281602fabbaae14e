/*
 * Metadata of one attachment on a duty roster period status: the shared attachment fields, its own
 * id, the owning status id and a sort value, serialized in a fixed member order.
 */
using Jalbeno.Shared.Contracts.AttachmentService;
using System;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.DutyRoster
{
    [DataContract]
    public class DutyRosterPeriodStatusAttachment : ICommonAttachmentInfo
    {
        [DataMember(Order = 1)]
        public int DutyRosterPeriodStatusAttachmentId { get; set; }
        [DataMember(Order = 2)]
        public int DutyRosterPeriodStatusId { get; set; }
        [DataMember(Order = 3)]
        public string Name { get; set; }
        [DataMember(Order = 4)]
        public string OriginalFileName { get; set; }
        [DataMember(Order = 5)]
        public long FileLength { get; set; }
        [DataMember(Order = 6)]
        public string Note { get; set; }
        [DataMember(Order = 7)]
        public DateTime? LastModifiedOn { get; set; }
        /// <summary>
        /// Unlike the activity and contract classes, CreatedOn has no initializer here, but its
        /// default is still null.
        /// </summary>
        [DataMember(Order = 8)]
        public DateTime? CreatedOn { get; set; }
        [DataMember(Order = 9)]
        public int Sort { get; set; }
    }
}
