/*
 * Metadata of one contract document attachment: the shared attachment fields plus its own id and
 * the owning document id, with no sort member unlike the activity attachment.
 */
using Jalbeno.Shared.Contracts.AttachmentService;
using System;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    [DataContract]
    public class ContractDocumentAttachment : ICommonAttachmentInfo
    {
        [DataMember(Order = 1)]
        public int ContractDocumentAttachmentId { get; set; }
        [DataMember(Order = 2)]
        public int ContractDocumentId { get; set; }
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
        /// Initialised to null, the same value a nullable DateTime gets by default.
        /// </summary>
        [DataMember(Order = 8)]
        public DateTime? CreatedOn { get; set; } = null;
    }
}
