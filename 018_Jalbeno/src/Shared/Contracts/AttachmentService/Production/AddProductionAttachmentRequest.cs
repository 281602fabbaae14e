/*
 * Carries the file name, the target production id and the content as a stream. The request owns
 * that stream, and disposing the request disposes it.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Production
{
    /// <summary>
    /// Adds a file to a production.
    /// </summary>
    [DataContract]
    public class AddProductionAttachmentRequest : IDisposable
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }

        [DataMember(Order = 2)]
        public int ProductionId { get; set; }

        [DataMember(Order = 3)]
        public Stream? Stream { get; set; }

        public void Dispose()
        {
            Stream?.Dispose();
            // Cleared so a second Dispose does nothing further.
            Stream = null;
        }
    }
}
