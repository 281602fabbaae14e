/*
 * Defines the WCF service contract for role job step attachments, where each operation exchanges
 * one request message for one response message.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.RoleJobStep
{
	/// <summary>
	/// The contract name is taken from the interface name because no Name is set, so renaming the
	/// interface changes the contract that clients see.
	/// </summary>
	[ServiceContract]
	public interface IRoleJobStepAttachmentService
	{
        #region RoleJobStepAttachments

        [OperationContract]
        GetRoleJobStepAttachmentResponse GetRoleJobStepAttachment(GetRoleJobStepAttachmentRequest request);

        [OperationContract]
        GetRoleJobStepAttachmentsResponse GetRoleJobStepAttachments(GetRoleJobStepAttachmentsRequest request);

        [OperationContract]
        GetRoleJobStepAttachmentDataResponse GetRoleJobStepAttachmentData(GetRoleJobStepAttachmentDataRequest request);


        [OperationContract]
        AddRoleJobStepAttachmentResponse AddRoleJobStepAttachment(AddRoleJobStepAttachmentRequest request);


        [OperationContract]
        DeleteRoleJobStepAttachmentResponse DeleteRoleJobStepAttachment(DeleteRoleJobStepAttachmentRequest request);

        /// <summary>
        /// Several attachments can be deleted in one call through this separate message pair.
        /// </summary>
        [OperationContract]
        DeleteRoleJobStepAttachmentsResponse DeleteRoleJobStepAttachments(DeleteRoleJobStepAttachmentsRequest request);


        [OperationContract]
        UpdateRoleJobStepAttachmentResponse UpdateRoleJobStepAttachment(UpdateRoleJobStepAttachmentRequest request);

        [OperationContract]
        UpdateRoleJobStepAttachmentDataResponse UpdateRoleJobStepAttachmentData(UpdateRoleJobStepAttachmentDataRequest request);

        /// <summary>
        /// The existence check has its own request and response types, like every other operation
        /// here.
        /// </summary>
        [OperationContract]
        HasRoleJobStepAttachmentsResponse HasRoleJobStepAttachments(HasRoleJobStepAttachmentsRequest request);

        #endregion
    }
}
