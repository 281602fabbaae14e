/*
 * Request contract uploading a new file to a resource; the request owns its Stream, and disposing
 * the request closes it.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
    /// <summary>
    /// Adds a file to a resource.
    /// </summary>
    [DataContract]
    public class AddResourceAttachmentRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }

        [DataMember(Order = 2)]
        public int ResourceId { get; set; }

        [DataMember(Order = 3)]
        public Stream? Stream { get; set; }

        /// <summary>
        /// Closing and then nulling the stream lets Dispose run more than once without touching a
        /// closed stream.
        /// </summary>
        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }
}
