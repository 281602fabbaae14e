/*
 * Data contracts for template attachments: requests to read part of an attachment's data, to
 * replace or add its content from a stream, to check whether a template has attachments, and to
 * update, delete or fetch one, plus the TemplateAttachment record they refer to. Every member has
 * an explicit DataMember Order, which sets its position when serialized. The two requests that
 * carry a Stream implement IDisposable, so whoever holds the request can release that stream once
 * the call is done.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.Template
{
    [DataContract]
    public class GetTemplateAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int TemplateAttachmentId { get; set; }

        /// <summary>
        /// Both bounds are nullable, so a request may give one, both or neither of them.
        /// </summary>
        [DataMember(Order = 2)]
        public long? RangeFrom { get; set; }

        [DataMember(Order = 3)]
        public long? RangeTo { get; set; }
    }

    [DataContract]
    public class UpdateTemplateAttachmentDataRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public int TemplateAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public string FileName { get; set; }

        /// <summary>
        /// Holds the new content; Dispose below closes this stream, so the request must not be
        /// disposed while the stream is still being read.
        /// </summary>
        [DataMember(Order = 3)]
        public Stream Stream { get; set; }

        public void Dispose()
        {
            // The null-conditional call lets Dispose run even when no stream was ever set.
            this.Stream?.Dispose();
            // Clearing the property makes a repeated Dispose skip the stream, and later reads of
            // Stream get null rather than a closed stream.
            this.Stream = null;
        }
    }

    [DataContract]
    public class AddTemplateAttachmentRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }

        [DataMember(Order = 2)]
        public int TemplateId { get; set; }

        /// <summary>
        /// Like the update request, Dispose closes this stream and then sets it to null.
        /// </summary>
        [DataMember(Order = 3)]
        public Stream Stream { get; set; }

        public void Dispose()
        {
            this.Stream?.Dispose();
            this.Stream = null;
        }
    }

    [DataContract]
    public class HasTemplateAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int TemplateId { get; set; }
    }

    [DataContract]
    public class UpdateTemplateAttachmentRequest
    {
        [DataMember(Order = 1)]
        public TemplateAttachment TemplateAttachment { get; set; }
    }

    [DataContract]
    public class DeleteTemplateAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int TemplateAttachmentId { get; set; }
    }

    [DataContract]
    public class GetTemplateAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int TemplateAttachmentId { get; set; }
    }

    [DataContract]
    public class TemplateAttachment : ICommonAttachmentInfo
    {
        [DataMember(Order = 1)]
        public int TemplateAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public int TemplateId { get; set; }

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
