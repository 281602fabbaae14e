using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    /// <summary>
    /// Asks for a byte range of the stored file rather than its metadata.
    /// </summary>
    [DataContract]
    public class GetContractDocumentAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int ContractDocumentAttachmentId { get; set; }
        /// <summary>Pocatek prenosu v bajtech (vcetne). Null = od zacatku souboru.</summary>
        [DataMember(Order = 2)]
        public long? RangeFrom { get; set; }
        /// <summary>Konec prenosu v bajtech (vcetne). Null = do konce souboru.</summary>
        [DataMember(Order = 3)]
        public long? RangeTo { get; set; }
    }
}
