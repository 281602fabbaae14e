/*
 * Replaces a contract document attachment's content, which is sent as a byte array in the member
 * named Stream.
 */
using System;
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    [DataContract]
    public class UpdateContractDocumentAttachmentDataRequest: IDisposable
    {
        [DataMember(Order = 1)]
        public int ContractDocumentAttachmentId { get; set; }
        [DataMember(Order = 2)]
        public string FileName { get; set; }
        [DataMember(Order = 3)]
        public byte[]? Stream { get; set; }
        /// <summary>
        /// Disposing the request drops the file content it holds.
        /// </summary>
        public void Dispose()
        {
            // Only the reference is cleared; the garbage collector reclaims the array once nothing
            // else refers to it.
            Stream = null;
        }
    }
}
