/*
 * Data contracts for tour attachments, shaped like the template ones: a ranged data read,
 * stream-based replacement and addition, a check for attachments on a tour, update, delete,
 * listing by tour, single fetch, and the TourAttachment record. Members are numbered with
 * DataMember Order, fixing their serialized position. Requests that carry a Stream implement
 * IDisposable and null the stream after closing it, so calling Dispose twice does nothing the
 * second time.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.Tour
{
    [DataContract]
    public class GetTourAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int TourAttachmentId { get; set; }

        /// <summary>
        /// RangeFrom and RangeTo are independent nullable values; leaving either one null is
        /// allowed by the contract.
        /// </summary>
        [DataMember(Order = 2)]
        public long? RangeFrom { get; set; }

        [DataMember(Order = 3)]
        public long? RangeTo { get; set; }
    }

    [DataContract]
    public class UpdateTourAttachmentDataRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public int TourAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public string FileName { get; set; }

        /// <summary>
        /// The request owns this stream in the sense that its Dispose closes it.
        /// </summary>
        [DataMember(Order = 3)]
        public Stream Stream { get; set; }

        public void Dispose()
        {
            this.Stream?.Dispose();
            // Nulling after disposal keeps a second Dispose from touching the stream and leaves
            // Stream null for any later reader.
            this.Stream = null;
        }
    }

    [DataContract]
    public class AddTourAttachmentRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }

        [DataMember(Order = 2)]
        public int TourId { get; set; }

        /// <summary>
        /// Released by Dispose below in the same two steps as the update request.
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
    public class HasTourAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int TourId { get; set; }
    }

    [DataContract]
    public class UpdateTourAttachmentRequest
    {
        [DataMember(Order = 1)]
        public TourAttachment TourAttachment { get; set; }
    }

    [DataContract]
    public class DeleteTourAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int TourAttachmentId { get; set; }
    }

    /// <summary>
    /// Selects by tour id and so names every attachment of a tour, whereas GetTourAttachmentRequest
    /// below names one attachment by its own id.
    /// </summary>
    [DataContract]
    public class GetTourAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int TourId { get; set; }
    }

    [DataContract]
    public class GetTourAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int TourAttachmentId { get; set; }
    }

    [DataContract]
    public class TourAttachment : ICommonAttachmentInfo
    {
        [DataMember(Order = 1)]
        public int TourAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public int TourId { get; set; }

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

        /// <summary>
        /// Sort is a plain int, so a record whose Sort was never set holds 0.
        /// </summary>
        [DataMember(Order = 9)]
        public int Sort { get; set; }
    }
}
