/*
 * Defines the data contracts for stage attachments. Two of them carry a stream, replacing an
 * attachment's data or adding a new attachment to a stage, and each disposes that stream on
 * Dispose. The others check for, list, fetch, update or delete attachments by stage id or by
 * attachment id. StageAttachment is the metadata record that the update request sends, and it
 * implements ICommonAttachmentInfo.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Stage
{
    /// <summary>
    /// Identifies the attachment to overwrite and carries the new content as a stream, along with
    /// the file name to record for it.
    /// </summary>
    [DataContract]
    public class UpdateStageAttachmentDataRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public int StageAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public string FileName { get; set; }

        [DataMember(Order = 3)]
        public Stream Stream { get; set; }

        /// <summary>
        /// Disposing the request closes the stream it carries, so a caller should not keep using
        /// that stream afterwards; the property is cleared so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }

    [DataContract]
    public class AddStageAttachmentRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }

        [DataMember(Order = 2)]
        public int StageId { get; set; }

        [DataMember(Order = 3)]
        public Stream Stream { get; set; }

        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }

    [DataContract]
    public class HasStageAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int StageId { get; set; }
    }

    /// <summary>
    /// Carries a whole StageAttachment record, so the metadata fields are sent together rather than
    /// one at a time.
    /// </summary>
    [DataContract]
    public class UpdateStageAttachmentRequest
    {
        [DataMember(Order = 1)]
        public StageAttachment StageAttachment { get; set; }
    }

    [DataContract]
    public class DeleteStageAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int StageAttachmentId { get; set; }
    }

    [DataContract]
    public class GetStageAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int StageId { get; set; }
    }

    [DataContract]
    public class GetStageAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int StageAttachmentId { get; set; }
    }

    /// <summary>
    /// The ids tie the record to its stage, FileLength is a long to hold large sizes, and the
    /// nullable dates may be absent.
    /// </summary>
    [DataContract]
    public class StageAttachment : ICommonAttachmentInfo
    {
        [DataMember(Order = 1)]
        public int StageAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public int StageId { get; set; }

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

        [DataMember(Order = 8)]
        public DateTime? CreatedOn { get; set; }

        [DataMember(Order = 9)]
        public int Sort { get; set; }
    }
}
