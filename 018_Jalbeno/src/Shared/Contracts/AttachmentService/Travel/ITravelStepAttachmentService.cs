/*
 * Defines the WCF service contract for travel step attachments as request/response message pairs.
 * It covers single and list reads, data reads, add, delete, record and data updates, and an
 * existence check.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.Travel
{
	/// <summary>
	/// The contract name is derived from the interface name because no Name is set, so renaming the
	/// interface changes what clients bind to.
	/// </summary>
	[ServiceContract]
	public interface ITravelStepAttachmentService
	{
        #region Requests

        [OperationContract]
        GetTravelStepAttachmentResponse GetTravelStepAttachment(GetTravelStepAttachmentRequest request);

        [OperationContract]
        GetTravelStepAttachmentsResponse GetTravelStepAttachments(GetTravelStepAttachmentsRequest request);

        [OperationContract]
        GetTravelStepAttachmentDataResponse GetTravelStepAttachmentData(GetTravelStepAttachmentDataRequest request);


        [OperationContract]
        AddTravelStepAttachmentResponse AddTravelStepAttachment(AddTravelStepAttachmentRequest request);


        [OperationContract]
        DeleteTravelStepAttachmentResponse DeleteTravelStepAttachment(DeleteTravelStepAttachmentRequest request);


        [OperationContract]
        UpdateTravelStepAttachmentResponse UpdateTravelStepAttachment(UpdateTravelStepAttachmentRequest request);

        [OperationContract]
        UpdateTravelStepAttachmentDataResponse UpdateTravelStepAttachmentData(UpdateTravelStepAttachmentDataRequest request);

        /// <summary>
        /// The existence check returns a response message rather than a plain bool, as every
        /// operation here returns its own message type.
        /// </summary>
        [OperationContract]
        HasTravelStepAttachmentsResponse HasTravelStepAttachments(HasTravelStepAttachmentsRequest request);

        #endregion
    }
}
