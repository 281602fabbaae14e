/*
 * Service contract with seven operations for duty roster period status attachments, each taking
 * one request and returning one response: fetch one attachment, read its bytes, add, delete,
 * update metadata, replace content, and check for existing attachments. Unlike the activity and
 * measure contracts, it exposes no list or bulk delete operation.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.DutyRoster
{
    [ServiceContract]
    public interface IDutyRosterPeriodStatusAttachmentService
    {
        [OperationContract]
        GetDutyRosterPeriodStatusAttachmentResponse GetDutyRosterPeriodStatusAttachment(GetDutyRosterPeriodStatusAttachmentRequest request);

        [OperationContract]
        GetDutyRosterPeriodStatusAttachmentDataResponse GetDutyRosterPeriodStatusAttachmentData(GetDutyRosterPeriodStatusAttachmentDataRequest request);

        [OperationContract]
        AddDutyRosterPeriodStatusAttachmentResponse AddDutyRosterPeriodStatusAttachment(AddDutyRosterPeriodStatusAttachmentRequest request);

        [OperationContract]
        DeleteDutyRosterPeriodStatusAttachmentResponse DeleteDutyRosterPeriodStatusAttachment(DeleteDutyRosterPeriodStatusAttachmentRequest request);

        [OperationContract]
        UpdateDutyRosterPeriodStatusAttachmentResponse UpdateDutyRosterPeriodStatusAttachment(UpdateDutyRosterPeriodStatusAttachmentRequest request);

        /// <summary>
        /// Content replacement is a separate call from the metadata update, so changing both takes
        /// two calls.
        /// </summary>
        [OperationContract]
        UpdateDutyRosterPeriodStatusAttachmentDataResponse UpdateDutyRosterPeriodStatusAttachmentData(UpdateDutyRosterPeriodStatusAttachmentDataRequest request);
        [OperationContract]
        HasDutyRosterPeriodStatusAttachmentsResponse HasDutyRosterPeriodStatusAttachments(HasDutyRosterPeriodStatusAttachmentsRequest request);

    }
}
