/*
 * Metadata record for one file attached to a production, serialized in the declared Order and
 * exposed through the shared attachment info interface so common attachment code can handle it.
 */
using System;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Production
{
    /// <summary>
    /// Production attachment metadata; Sort orders the attachments of one production.
    /// </summary>
    [DataContract]
    public class ProductionAttachment : ICommonAttachmentInfo
    {
        [DataMember(Order = 1)]
        public int ProductionAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public int ProductionId { get; set; }

        [DataMember(Order = 3)]
        public string Name { get; set; }

        [DataMember(Order = 4)]
        public string OriginalFileName { get; set; }

        /// <summary>
        /// Size of the stored file in bytes; a long, so lengths past the int range still fit.
        /// </summary>
        [DataMember(Order = 5)]
        public long FileLength { get; set; }

        [DataMember(Order = 6)]
        public string Note { get; set; }

        /// <summary>
        /// Both timestamps are nullable, so a missing time arrives as null rather than a default
        /// date.
        /// </summary>
        [DataMember(Order = 7)]
        public DateTime? LastModifiedOn { get; set; }

        [DataMember(Order = 8)]
        public DateTime? CreatedOn { get; set; }

        [DataMember(Order = 9)]
        public int Sort { get; set; }
    }
}
