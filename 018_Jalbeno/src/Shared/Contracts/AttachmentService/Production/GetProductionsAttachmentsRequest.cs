using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.Production
{
    /// <summary>
    /// Names several productions at once.
    /// </summary>
    [DataContract]
    public class GetProductionsAttachmentsRequest
    {
        [DataMember(Order = 1)]
        public int[] ProductionIds { get; set; }
    }
}
