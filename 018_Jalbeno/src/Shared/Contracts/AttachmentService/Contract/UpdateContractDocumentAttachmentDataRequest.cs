using System;
using System.IO;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    /// <summary>
    /// Replaces the file content of an existing attachment, keeping its id.
    /// </summary>
    [DataContract]
    public class UpdateContractDocumentAttachmentDataRequest: IDisposable
    {
        [DataMember(Order = 1)]
        public int ContractDocumentAttachmentId { get; set; }
        [DataMember(Order = 2)]
        public string FileName { get; set; }
        [DataMember(Order = 3)]
        public Stream? Stream { get; set; }
        /// <summary>
        /// Disposing the request also closes the stream it holds, so the caller must not use that
        /// stream afterwards.
        /// </summary>
        public void Dispose()
        {
            Stream?.Dispose();
            // Clearing the reference makes a second Dispose a no-op and stops reuse of a closed
            // stream.
            Stream = null;
        }
    }
}
