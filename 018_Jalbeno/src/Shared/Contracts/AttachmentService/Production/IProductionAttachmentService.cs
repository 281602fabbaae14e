/*
 * Defines the WCF service contract for production attachments, with one request message and one
 * response message per operation. Reading, writing and the existence check are separate calls.
 * GetProductionsAttachments serves several productions in one request, while
 * GetProductionAttachments serves one.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.Production
{
	/// <summary>
	/// No Name or Namespace is set, so WCF takes the contract name from the interface name.
	/// Renaming the interface changes what existing clients bind to.
	/// </summary>
	[ServiceContract]
	public interface IProductionAttachmentService
	{
        #region Production Attachments

        [OperationContract]
        GetProductionAttachmentResponse GetProductionAttachment(GetProductionAttachmentRequest request);

        [OperationContract]
        GetProductionAttachmentsResponse GetProductionAttachments(GetProductionAttachmentsRequest request);

        [OperationContract]
        GetProductionsAttachmentsResponse GetProductionsAttachments(GetProductionsAttachmentsRequest request);

        [OperationContract]
        GetProductionAttachmentDataResponse GetProductionAttachmentData(GetProductionAttachmentDataRequest request);

        [OperationContract]
        AddProductionAttachmentResponse AddProductionAttachment(AddProductionAttachmentRequest request);


        [OperationContract]
        DeleteProductionAttachmentResponse DeleteProductionAttachment(DeleteProductionAttachmentRequest request);

        [OperationContract]
        UpdateProductionAttachmentResponse UpdateProductionAttachment(UpdateProductionAttachmentRequest request);

        /// <summary>
        /// Data updates have their own message pair, separate from the record-level
        /// UpdateProductionAttachment above.
        /// </summary>
        [OperationContract]
        UpdateProductionAttachmentDataResponse UpdateProductionAttachmentData(UpdateProductionAttachmentDataRequest request);

        [OperationContract]
        HasProductionAttachmentsResponse HasProductionAttachments(HasProductionAttachmentsRequest request);

        #endregion
    }
}
