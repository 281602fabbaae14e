using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    /// <summary>
    /// Byte range read of an activity attachment's stored file.
    /// </summary>
    [DataContract]
    public class GetActivityAttachmentDataRequest
    {
        [DataMember(Order = 1)]
        public int ActivityAttachmentId { get; set; }
        /// <summary>Pocatek prenosu v bajtech (vcetne). Null = od zacatku souboru.</summary>
        [DataMember(Order = 2)]
        public long? RangeFrom { get; set; }
        /// <summary>Konec prenosu v bajtech (vcetne). Null = do konce souboru.</summary>
        [DataMember(Order = 3)]
        public long? RangeTo { get; set; }
    }
}
