/*
 * Upload request pairing a file name and activity id with the file content as a stream, which the
 * request owns and closes on disposal.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    [DataContract]
    public class AddActivityAttachmentRequest: IDisposable
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }
        [DataMember(Order = 2)]
        public int ActivityId { get; set; }
        [DataMember(Order = 3)]
        public Stream? Stream { get; set; }
        /// <summary>
        /// The stream is nulled after disposal, so a second Dispose call skips it.
        /// </summary>
        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }
}
