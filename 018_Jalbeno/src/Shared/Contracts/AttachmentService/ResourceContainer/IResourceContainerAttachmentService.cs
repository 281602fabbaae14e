/*
 * Defines the WCF service contract for resource container attachments as request/response message
 * pairs. It covers single and list reads, data reads, add, single and bulk delete, record and data
 * updates, and an existence check.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceContainer
{
	/// <summary>
	/// WCF takes the contract name from the interface because no Name is given, so renaming the
	/// interface changes the contract that clients see.
	/// </summary>
	[ServiceContract]
	public interface IResourceContainerAttachmentService
	{
        #region ResourceContainerAttachments

        [OperationContract]
        GetResourceContainerAttachmentResponse GetResourceContainerAttachment(GetResourceContainerAttachmentRequest request);

        [OperationContract]
        GetResourceContainerAttachmentsResponse GetResourceContainerAttachments(GetResourceContainerAttachmentsRequest request);

        [OperationContract]
        GetResourceContainerAttachmentDataResponse GetResourceContainerAttachmentData(GetResourceContainerAttachmentDataRequest request);


        [OperationContract]
        AddResourceContainerAttachmentResponse AddResourceContainerAttachment(AddResourceContainerAttachmentRequest request);


        [OperationContract]
        DeleteResourceContainerAttachmentResponse DeleteResourceContainerAttachment(DeleteResourceContainerAttachmentRequest request);

        /// <summary>
        /// The plural delete has its own request and response types, separate from the single
        /// delete above.
        /// </summary>
        [OperationContract]
        DeleteResourceContainerAttachmentsResponse DeleteResourceContainerAttachments(DeleteResourceContainerAttachmentsRequest request);


        [OperationContract]
        UpdateResourceContainerAttachmentResponse UpdateResourceContainerAttachment(UpdateResourceContainerAttachmentRequest request);

        [OperationContract]
        UpdateResourceContainerAttachmentDataResponse UpdateResourceContainerAttachmentData(UpdateResourceContainerAttachmentDataRequest request);

        /// <summary>
        /// Existence is reported through a response message rather than a plain bool, matching the
        /// other operations in this contract.
        /// </summary>
        [OperationContract]
        HasResourceContainerAttachmentsResponse HasResourceContainerAttachments(HasResourceContainerAttachmentsRequest request);

        #endregion
    }
}
