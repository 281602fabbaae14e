/*
 * Replaces the file content of an existing attachment, named by its attachment id, with a new file
 * name and a stream the request owns.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    [DataContract]
    public class UpdateActivityAttachmentDataRequest: IDisposable
    {
        [DataMember(Order = 1)]
        public int ActivityAttachmentId { get; set; }
        [DataMember(Order = 2)]
        public string FileName { get; set; }
        [DataMember(Order = 3)]
        public Stream? Stream { get; set; }
        /// <summary>
        /// Disposing twice does nothing more, because the stream is nulled after the first call.
        /// </summary>
        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }
}
