using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService
{
    /// <summary>
    /// What every attachment service answer carries: whether the call succeeded and, if not, why.
    /// </summary>
    [DataContract]
    public class AttachmentServiceResponse
    {
        [DataMember(Order = 1)]
        public bool Success { get; set; }

        /// <summary>Why the call failed; empty on success.</summary>
        [DataMember(Order = 2)]
        public string Message { get; set; }
    }
}
