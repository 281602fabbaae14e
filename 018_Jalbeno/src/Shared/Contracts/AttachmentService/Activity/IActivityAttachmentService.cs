/*
 * Service contract for activity attachments with nine operations, each taking one request object
 * and returning one response object. Reads work at three levels: one attachment's metadata, an
 * activity's list, and the file bytes. Writes are add, single delete, per-activity delete, and an
 * update split into metadata and file content.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.Activity
{
    [ServiceContract]
    public interface IActivityAttachmentService
    {
        [OperationContract]
        GetActivityAttachmentResponse GetActivityAttachment(GetActivityAttachmentRequest request);

        [OperationContract]
        GetActivityAttachmentsResponse GetActivityAttachments(GetActivityAttachmentsRequest request);

        [OperationContract]
        GetActivityAttachmentDataResponse GetActivityAttachmentData(GetActivityAttachmentDataRequest request);

        [OperationContract]
        AddActivityAttachmentResponse AddActivityAttachment(AddActivityAttachmentRequest request);

        [OperationContract]
        DeleteActivityAttachmentResponse DeleteActivityAttachment(DeleteActivityAttachmentRequest request);

        [OperationContract]
        DeleteActivityAttachmentsResponse DeleteActivityAttachments(DeleteActivityAttachmentsRequest request);

        /// <summary>
        /// Sends a whole ActivityAttachment object, so any member left unset is serialized with its
        /// default value.
        /// </summary>
        [OperationContract]
        UpdateActivityAttachmentResponse UpdateActivityAttachment(UpdateActivityAttachmentRequest request);

        [OperationContract]
        UpdateActivityAttachmentDataResponse UpdateActivityAttachmentData(UpdateActivityAttachmentDataRequest request);
        [OperationContract]
        HasActivityAttachmentsResponse HasActivityAttachments(HasActivityAttachmentsRequest request);

    }
}
