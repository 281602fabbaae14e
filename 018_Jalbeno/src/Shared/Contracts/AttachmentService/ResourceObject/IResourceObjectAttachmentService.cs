/*
 * Defines the WCF service contract for resource object attachments as request/response message
 * pairs. It offers reads for one object or many, data reads, add, single and bulk delete, record
 * and data updates, and an existence check.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.ResourceObject
{
	/// <summary>
	/// With no Name set, WCF uses the interface name as the contract name, so renaming it breaks
	/// existing clients.
	/// </summary>
	[ServiceContract]
	public interface IResourceObjectAttachmentService
	{
        #region ResourceObjectAttachments

        [OperationContract]
        GetResourceObjectAttachmentResponse GetResourceObjectAttachment(GetResourceObjectAttachmentRequest request);

        [OperationContract]
        GetResourceObjectAttachmentsResponse GetResourceObjectAttachments(GetResourceObjectAttachmentsRequest request);

        /// <summary>
        /// GetResourceObjectsAttachments takes several resource objects in one request, whereas
        /// GetResourceObjectAttachments above serves one.
        /// </summary>
        [OperationContract]
        GetResourceObjectsAttachmentsResponse GetResourceObjectsAttachments(GetResourceObjectsAttachmentsRequest request);

        [OperationContract]
        GetResourceObjectAttachmentDataResponse GetResourceObjectAttachmentData(GetResourceObjectAttachmentDataRequest request);


        [OperationContract]
        AddResourceObjectAttachmentResponse AddResourceObjectAttachment(AddResourceObjectAttachmentRequest request);


        [OperationContract]
        DeleteResourceObjectAttachmentResponse DeleteResourceObjectAttachment(DeleteResourceObjectAttachmentRequest request);

        /// <summary>
        /// Bulk deletion uses its own message pair, separate from DeleteResourceObjectAttachment.
        /// </summary>
        [OperationContract]
        DeleteResourceObjectAttachmentsResponse DeleteResourceObjectAttachments(DeleteResourceObjectAttachmentsRequest request);


        [OperationContract]
        UpdateResourceObjectAttachmentResponse UpdateResourceObjectAttachment(UpdateResourceObjectAttachmentRequest request);

        /// <summary>
        /// Data updates go through a different operation and message pair from the record update
        /// above.
        /// </summary>
        [OperationContract]
        UpdateResourceObjectAttachmentDataResponse UpdateResourceObjectAttachmentData(UpdateResourceObjectAttachmentDataRequest request);

        [OperationContract]
        HasResourceObjectAttachmentsResponse HasResourceObjectAttachments(HasResourceObjectAttachmentsRequest request);

        #endregion
    }
}
