/*
 * Upload request for a contract document that carries the file name, the document id and the
 * content as a stream. Dispose closes and clears the stream, so a repeat call does nothing.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    [DataContract]
    public class AddContractDocumentAttachmentRequest: IDisposable
    {
        [DataMember(Order = 1)]
        public string FileName { get; set; }
        [DataMember(Order = 2)]
        public int ContractDocumentId { get; set; }
        [DataMember(Order = 3)]
        public Stream? Stream { get; set; }
        public void Dispose()
        {
            Stream?.Dispose();
            Stream = null;
        }
    }
}
