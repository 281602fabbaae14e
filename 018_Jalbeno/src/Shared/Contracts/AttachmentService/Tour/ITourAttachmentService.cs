/*
 * Defines the WCF service contract for tour attachments, with one request message and one response
 * message per operation. It covers reads of one attachment or a list, data reads, add, delete,
 * updates and an existence check.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.Tour
{
	/// <summary>
	/// WCF uses the interface name as the contract name because none is set, so renaming the
	/// interface breaks clients.
	/// </summary>
	[ServiceContract]
	public interface ITourAttachmentService
	{
        #region TourAttachments

        [OperationContract]
        GetTourAttachmentResponse GetTourAttachment(GetTourAttachmentRequest request);

        [OperationContract]
        GetTourAttachmentsResponse GetTourAttachments(GetTourAttachmentsRequest request);

        [OperationContract]
        GetTourAttachmentDataResponse GetTourAttachmentData(GetTourAttachmentDataRequest request);


        [OperationContract]
        AddTourAttachmentResponse AddTourAttachment(AddTourAttachmentRequest request);


        [OperationContract]
        DeleteTourAttachmentResponse DeleteTourAttachment(DeleteTourAttachmentRequest request);


        [OperationContract]
        UpdateTourAttachmentResponse UpdateTourAttachment(UpdateTourAttachmentRequest request);

        [OperationContract]
        UpdateTourAttachmentDataResponse UpdateTourAttachmentData(UpdateTourAttachmentDataRequest request);

        [OperationContract]
        HasTourAttachmentsResponse HasTourAttachments(HasTourAttachmentsRequest request);

        #endregion
    }
}
