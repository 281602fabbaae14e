/*
 * Defines the data contracts for role job step attachments, following the same pattern as the
 * other attachment kinds. The requests read data with optional range bounds and replace or add
 * data from a stream. They also check for, list, fetch, update and delete attachments, either for
 * one attachment id or for every attachment of a step id. RoleJobStepAttachment is the metadata
 * record exchanged by the update request and implements ICommonAttachmentInfo alongside the other
 * attachment record types.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.RoleJobStep
{
    #region RoleJobStep Attachment

    [DataContract]
    public class GetRoleJobStepAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int RoleJobStepAttachmentId { get; set; }

        /// <summary>
        /// Nullable bounds let the caller omit either end of the requested range.
        /// </summary>
        [DataMember(Order = 2)]
        public long? RangeFrom { get; set; }

        [DataMember(Order = 3)]
        public long? RangeTo { get; set; }
    }

    [DataContract]
    public class UpdateRoleJobStepAttachmentDataRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public int RoleJobStepAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public string FileName { get; set; }

        [DataMember(Order = 3)]
        public Stream Stream { get; set; }

        /// <summary>
        /// Releases the caller's stream and sets the property to null, so disposing twice is
        /// harmless.
        /// </summary>
        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }

    [DataContract]
    public class AddRoleJobStepAttachmentRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }

        [DataMember(Order = 2)]
        public int RoleJobStepId { get; set; }

        [DataMember(Order = 2)]
        public Stream Stream { get; set; }

        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }

    [DataContract]
    public class HasRoleJobStepAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int RoleJobStepId { get; set; }
    }

    /// <summary>
    /// Sends the full metadata record, unlike UpdateRoleJobStepAttachmentDataRequest, which
    /// replaces the stored file content from a stream.
    /// </summary>
    [DataContract]
    public class UpdateRoleJobStepAttachmentRequest
    {
        [DataMember(Order = 1)]
        public RoleJobStepAttachment RoleJobStepAttachment { get; set; }
    }

    [DataContract]
    public class DeleteRoleJobStepAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int RoleJobStepAttachmentId { get; set; }
    }

    /// <summary>
    /// Uses the step id, so it addresses all attachments of that step rather than a single
    /// attachment.
    /// </summary>
    [DataContract]
    public class DeleteRoleJobStepAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int RoleJobStepId { get; set; }
    }

    [DataContract]
    public class GetRoleJobStepAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int RoleJobStepId { get; set; }
    }

    [DataContract]
    public class GetRoleJobStepAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int RoleJobStepAttachmentId { get; set; }
    }

    /// <summary>
    /// The member orders 1 to 9 fix the serialized layout, so adding a member with a new, higher
    /// Order keeps the existing positions unchanged.
    /// </summary>
    [DataContract]
    public class RoleJobStepAttachment : ICommonAttachmentInfo
    {
        [DataMember(Order = 1)]
        public int RoleJobStepAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public int RoleJobStepId { get; set; }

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

    #endregion
}
