/*
 * Defines the data contracts for resource object attachments. These cover reading data by range,
 * replacing or adding data from a stream, checking for and listing attachments of one object or
 * several, fetching, updating and deleting single attachments, and deleting all attachments of an
 * object. Requests mostly identify their target by an integer id, either the attachment's or the
 * owning object's. ResourceObjectAttachment is the shared metadata record that update requests
 * carry and that callers can use through ICommonAttachmentInfo.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceObject
{
    #region ResourceObject Attachment

    /// <summary>
    /// The Order values fix the position of each member in the serialized message, so renumbering
    /// them changes the wire layout that both ends must agree on.
    /// </summary>
    [DataContract]
    public class GetResourceObjectAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int ResourceObjectAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public long? RangeFrom { get; set; }

        [DataMember(Order = 3)]
        public long? RangeTo { get; set; }
    }

    [DataContract]
    public class UpdateResourceObjectAttachmentDataRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public int ResourceObjectAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public string FileName { get; set; }

        [DataMember(Order = 3)]
        public Stream Stream { get; set; }

        /// <summary>
        /// The null-conditional call lets Dispose run safely when no stream was set, and clearing
        /// the property makes repeated calls harmless.
        /// </summary>
        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }

    [DataContract]
    public class AddResourceObjectAttachmentRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }

        [DataMember(Order = 2)]
        public int ResourceObjectId { get; set; }

        [DataMember(Order = 3)]
        public Stream Stream { get; set; }

        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }

    [DataContract]
    public class HasResourceObjectAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ResourceObjectId { get; set; }
    }

    /// <summary>
    /// Carries a whole attachment record rather than a stream, so it changes the stored metadata
    /// such as name, note or sort position, while UpdateResourceObjectAttachmentDataRequest
    /// replaces the file content.
    /// </summary>
    [DataContract]
    public class UpdateResourceObjectAttachmentRequest
    {
        [DataMember(Order = 1)]
        public ResourceObjectAttachment ResourceObjectAttachment { get; set; }
    }

    [DataContract]
    public class DeleteResourceObjectAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int ResourceObjectAttachmentId { get; set; }
    }

    /// <summary>
    /// Keyed by the owning object's id rather than by an attachment id, so it targets every
    /// attachment of that object instead of one.
    /// </summary>
    [DataContract]
    public class DeleteResourceObjectAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ResourceObjectId { get; set; }
    }

    [DataContract]
    public class GetResourceObjectAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ResourceObjectId { get; set; }
    }

    /// <summary>
    /// Takes an array of object ids so the attachments of several objects can be requested in one
    /// call.
    /// </summary>
    [DataContract]
    public class GetResourceObjectsAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int[] ResourceObjectIds { get; set; }
    }

    [DataContract]
    public class GetResourceObjectAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int ResourceObjectAttachmentId { get; set; }
    }

    /// <summary>
    /// FileLength is a long so files over 2 GB fit, and both timestamps are nullable, so a record
    /// can be sent without them.
    /// </summary>
    [DataContract]
    public class ResourceObjectAttachment : ICommonAttachmentInfo
    {
        [DataMember(Order = 1)]
        public int ResourceObjectAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public int ResourceObjectId { get; set; }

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
