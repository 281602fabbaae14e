/*
 * Data contract that carries a replacement file, as a name and its raw bytes, for one attachment
 * id.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    /// <summary>
    /// Replaces the file of one person attachment.
    /// </summary>
    [DataContract]
    public class UpdatePersonAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int PersonAttachmentId { get; set; }

        [DataMember(Order = 2)]
        public string FileName { get; set; }

        /// <summary>
        /// Despite its name, this is a byte array that holds the whole file, not a
        /// System.IO.Stream.
        /// </summary>
        [DataMember(Order = 3)]
        public byte[] Stream { get; set; }
    }
}
