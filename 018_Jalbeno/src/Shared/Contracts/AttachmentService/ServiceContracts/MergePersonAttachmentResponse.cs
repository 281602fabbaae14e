using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    /// <summary>
    /// Success or failure of the call.
    /// </summary>
    [DataContract]
    public class MergePersonAttachmentResponse : AttachmentServiceResponse
    {
    }
}
