/*
 * Defines the WCF service contract for stage attachments as request/response message pairs. It
 * covers single and list reads, data reads, add, delete, record and data updates, and an existence
 * check.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.Stage
{
	/// <summary>
	/// WCF derives the contract name from the interface name because none is given, so renaming the
	/// interface affects clients.
	/// </summary>
	[ServiceContract]
	public interface IStageAttachmentService
    {
        #region Requests

        [OperationContract]
        GetStageAttachmentResponse GetStageAttachment(GetStageAttachmentRequest request);

        [OperationContract]
        GetStageAttachmentsResponse GetStageAttachments(GetStageAttachmentsRequest request);

        [OperationContract]
        GetStageAttachmentDataResponse GetStageAttachmentData(GetStageAttachmentDataRequest request);


        [OperationContract]
        AddStageAttachmentResponse AddStageAttachment(AddStageAttachmentRequest request);


        [OperationContract]
        DeleteStageAttachmentResponse DeleteStageAttachment(DeleteStageAttachmentRequest request);


        /// <summary>
        /// Record updates and data updates are separate operations, each with its own messages.
        /// </summary>
        [OperationContract]
        UpdateStageAttachmentResponse UpdateStageAttachment(UpdateStageAttachmentRequest request);

        [OperationContract]
        UpdateStageAttachmentDataResponse UpdateStageAttachmentData(UpdateStageAttachmentDataRequest request);

        [OperationContract]
        HasStageAttachmentsResponse HasStageAttachments(HasStageAttachmentsRequest request);

        #endregion
    }
}
