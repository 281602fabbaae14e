/*
 * Defines the WCF service contract for resource attachments, where each operation exchanges a
 * single request message for a single response message.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.Resource
{
	/// <summary>
	/// The contract name comes from the interface name because none is given, so renaming the
	/// interface changes the contract that clients see.
	/// </summary>
	[ServiceContract]
	public interface IResourceAttachmentService
	{
        #region ResourceAttachments

        [OperationContract]
        GetResourceAttachmentResponse GetResourceAttachment(GetResourceAttachmentRequest request);

        [OperationContract]
        GetResourceAttachmentsResponse GetResourceAttachments(GetResourceAttachmentsRequest request);

        [OperationContract]
        GetResourceAttachmentDataResponse GetResourceAttachmentData(GetResourceAttachmentDataRequest request);

        /// <summary>
        /// The thumbnail call reuses GetResourceAttachmentDataResponse, so callers read thumbnail
        /// and full data through the same response type. Only the request type tells the two calls
        /// apart.
        /// </summary>
        [OperationContract]
        GetResourceAttachmentDataResponse GetResourceAttachmentThumbnailData(GetResourceAttachmentThumbnailDataRequest request);


        [OperationContract]
        AddResourceAttachmentResponse AddResourceAttachment(AddResourceAttachmentRequest request);


        [OperationContract]
        DeleteResourceAttachmentResponse DeleteResourceAttachment(DeleteResourceAttachmentRequest request);

        /// <summary>
        /// Deletion is offered for one attachment and, through its own message pair, for several at
        /// once.
        /// </summary>
        [OperationContract]
        DeleteResourceAttachmentsResponse DeleteResourceAttachments(DeleteResourceAttachmentsRequest request);


        [OperationContract]
        UpdateResourceAttachmentResponse UpdateResourceAttachment(UpdateResourceAttachmentRequest request);

        [OperationContract]
        UpdateResourceAttachmentDataResponse UpdateResourceAttachmentData(UpdateResourceAttachmentDataRequest request);

        [OperationContract]
        HasResourceAttachmentsResponse HasResourceAttachments(HasResourceAttachmentsRequest request);

        #endregion
    }
}
