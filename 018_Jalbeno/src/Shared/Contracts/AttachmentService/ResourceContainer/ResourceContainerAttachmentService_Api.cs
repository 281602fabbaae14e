/*
 * Defines the data contracts for resource container attachments: reading an attachment's data,
 * optionally limited to a range, replacing that data, adding an attachment from a stream, and
 * asking whether a container has attachments. The two requests that carry a stream implement
 * IDisposable, so whoever holds a request can release the stream once it has been sent or read.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceContainer
{
    #region ResourceContainer Attachment

    [DataContract]
    public class GetResourceContainerAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int ResourceContainerAttachmentId { get; set; }

        /// <summary>
        /// Both range bounds are nullable, so a request may leave either end unset and send only a
        /// start, only an end, or neither.
        /// </summary>
        [DataMember(Order = 2)]
        public long? RangeFrom { get; set; }

        [DataMember(Order = 3)]
        public long? RangeTo { get; set; }
    }

    [DataContract]
    public class UpdateResourceContainerAttachmentDataRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public int ResourceContainerAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public string FileName { get; set; }

        [DataMember(Order = 3)]
        public Stream Stream { get; set; }

        /// <summary>
        /// Disposes the stream and then clears the property, so a second Dispose call finds null
        /// and does nothing.
        /// </summary>
        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }

    [DataContract]
    public class AddResourceContainerAttachmentRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }

        [DataMember(Order = 2)]
        public int ResourceContainerId { get; set; }

        [DataMember(Order = 3)]
        public Stream Stream { get; set; }

        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }

    [DataContract]
    public class HasResourceContainerAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int ResourceContainerId { get; set; }
    }

    #endregion
}
