/*
 * Defines the WCF service contract for template attachments. Its reads address one attachment per
 * call, alongside data reads, add, delete, record and data updates, and an existence check.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.Template
{
	/// <summary>
	/// No Name is set, so the contract name is the interface name, and renaming the interface
	/// changes the contract.
	/// </summary>
	[ServiceContract]
	public interface ITemplateAttachmentService
    {
        #region Requests

        [OperationContract]
        GetTemplateAttachmentResponse GetTemplateAttachment(GetTemplateAttachmentRequest request);

        [OperationContract]
        GetTemplateAttachmentDataResponse GetTemplateAttachmentData(GetTemplateAttachmentDataRequest request);


        [OperationContract]
        AddTemplateAttachmentResponse AddTemplateAttachment(AddTemplateAttachmentRequest request);


        [OperationContract]
        DeleteTemplateAttachmentResponse DeleteTemplateAttachment(DeleteTemplateAttachmentRequest request);


        [OperationContract]
        UpdateTemplateAttachmentResponse UpdateTemplateAttachment(UpdateTemplateAttachmentRequest request);

        /// <summary>
        /// Data updates have their own message pair, apart from UpdateTemplateAttachment.
        /// </summary>
        [OperationContract]
        UpdateTemplateAttachmentDataResponse UpdateTemplateAttachmentData(UpdateTemplateAttachmentDataRequest request);

        [OperationContract]
        HasTemplateAttachmentsResponse HasTemplateAttachments(HasTemplateAttachmentsRequest request);

        #endregion
    }
}
