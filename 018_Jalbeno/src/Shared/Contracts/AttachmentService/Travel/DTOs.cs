/*
 * Data contracts for attachments on travel steps: a ranged data read, stream-based replacement and
 * addition, a check for attachments on a step, update, delete, listing by step, single fetch, and
 * the TravelStepAttachment record. Each member carries a DataMember Order giving its serialized
 * position. The two stream-carrying requests implement IDisposable; their Dispose closes the
 * stream and clears the property, so the request can be disposed more than once.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Travel
{
    [DataContract]
    public class GetTravelStepAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int TravelStepAttachmentId { get; set; }

        /// <summary>
        /// Both range bounds are optional, since each is a nullable long.
        /// </summary>
        [DataMember(Order = 2)]
        public long? RangeFrom { get; set; }

        [DataMember(Order = 3)]
        public long? RangeTo { get; set; }
    }

    [DataContract]
    public class UpdateTravelStepAttachmentDataRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public int TravelStepAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public string FileName { get; set; }

        /// <summary>
        /// This stream member is a DataMember, as the other attachment requests mark
        /// their stream.
        /// </summary>
        [DataMember(Order = 3)]
        public Stream Stream { get; set; }

        public void Dispose()
        {
            // Safe to reach with a null Stream because of the null-conditional call.
            this.Stream?.Dispose();
            // Clearing the reference means a later Dispose skips the stream and readers see null
            // instead of a closed stream.
            this.Stream = null;
        }
    }

    [DataContract]
    public class AddTravelStepAttachmentRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }

        [DataMember(Order = 2)]
        public int TravelStepId { get; set; }

        /// <summary>
        /// Dispose below closes and then clears this stream.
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
    public class HasTravelStepAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int TravelStepId { get; set; }
    }

    [DataContract]
    public class UpdateTravelStepAttachmentRequest
    {
        [DataMember(Order = 1)]
        public TravelStepAttachment TravelStepAttachment { get; set; }
    }

    [DataContract]
    public class DeleteTravelStepAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int TravelStepAttachmentId { get; set; }
    }

    /// <summary>
    /// Asks by travel step id, as opposed to GetTravelStepAttachmentRequest below, which takes one
    /// attachment id.
    /// </summary>
    [DataContract]
    public class GetTravelStepAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int TravelStepId { get; set; }
    }

    [DataContract]
    public class GetTravelStepAttachmentRequest
    {
        [DataMember(Order = 1)]
        public int TravelStepAttachmentId { get; set; }
    }

    /// <summary>
    /// This record has no Sort member; its eight members run from Order 1 to Order 8.
    /// </summary>
    [DataContract]
    public class TravelStepAttachment : ICommonAttachmentInfo
    {
        [DataMember(Order = 1)]
        public int TravelStepAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public int TravelStepId { get; set; }

        [DataMember(Order = 3)]
        public string Name { get; set; }

        [DataMember(Order = 4)]
        public string OriginalFileName { get; set; }

        [DataMember(Order = 5)]
        public long FileLength { get; set; }

        [DataMember(Order = 6)]
        public string Note { get; set; }     

        /// <summary>
        /// Both timestamps are nullable, so a record may carry neither a modification nor a
        /// creation time.
        /// </summary>
        [DataMember(Order = 7)]
        public DateTime? LastModifiedOn { get; set; }

        [DataMember(Order = 8)]
        public DateTime? CreatedOn { get; set; }
    }
}
