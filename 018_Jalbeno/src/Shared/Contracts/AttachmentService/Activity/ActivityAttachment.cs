/*
 * Carries one activity attachment's metadata: the shared attachment fields plus its own id, the
 * owning activity id and a sort value.
 */
using Jalbeno.Shared.Contracts.AttachmentService;
using System;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    /// <summary>
    /// The DataMember Order numbers fix the order of members in the serialized form, so renumbering
    /// them changes what other endpoints read.
    /// </summary>
    [DataContract]
    public class ActivityAttachment : ICommonAttachmentInfo
    {
        [DataMember(Order = 1)]
        public int ActivityAttachmentId { get; set; }
        [DataMember(Order = 2)]
        public int ActivityId { get; set; }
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
        /// Initialised to null, which is already the default of a nullable DateTime.
        /// </summary>
        [DataMember(Order = 8)]
        public DateTime? CreatedOn { get; set; } = null;
        [DataMember(Order = 9)]
        public int Sort { get; set; }
    }
}
