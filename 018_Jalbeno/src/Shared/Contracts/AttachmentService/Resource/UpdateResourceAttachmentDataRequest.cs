/*
 * Request contract sending a replacement file for an existing resource attachment; it owns its
 * stream, which Dispose releases.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
    /// <summary>
    /// Replaces the file of one resource attachment.
    /// </summary>
    [DataContract]
    public class UpdateResourceAttachmentDataRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public int ResourceAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public string FileName { get; set; }

        [DataMember(Order = 3)]
        public Stream? Stream { get; set; }

        /// <summary>
        /// Closes the stream, then clears the property, so a repeated call finds null and does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }
}
