/*
 * Service contract for measure participation attachments with the same nine-operation shape as the
 * activity contract: single fetch, list, file read, add, single delete, bulk delete, metadata
 * update, content update and an existence check. Each operation takes one request object and
 * returns one response object.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureParticipation
{
    [ServiceContract]
    public interface IMeasureParticipationAttachmentService
    {
        [OperationContract]
        GetMeasureParticipationAttachmentResponse GetMeasureParticipationAttachment(GetMeasureParticipationAttachmentRequest request);

        [OperationContract]
        GetMeasureParticipationAttachmentsResponse GetMeasureParticipationAttachments(GetMeasureParticipationAttachmentsRequest request);

        [OperationContract]
        GetMeasureParticipationAttachmentDataResponse GetMeasureParticipationAttachmentData(GetMeasureParticipationAttachmentDataRequest request);

        [OperationContract]
        AddMeasureParticipationAttachmentResponse AddMeasureParticipationAttachment(AddMeasureParticipationAttachmentRequest request);

        [OperationContract]
        DeleteMeasureParticipationAttachmentResponse DeleteMeasureParticipationAttachment(DeleteMeasureParticipationAttachmentRequest request);

        /// <summary>
        /// Plural counterpart of the single delete above, with its own request and response types.
        /// </summary>
        [OperationContract]
        DeleteMeasureParticipationAttachmentsResponse DeleteMeasureParticipationAttachments(DeleteMeasureParticipationAttachmentsRequest request);

        [OperationContract]
        UpdateMeasureParticipationAttachmentResponse UpdateMeasureParticipationAttachment(UpdateMeasureParticipationAttachmentRequest request);

        /// <summary>
        /// Content replacement is kept apart from the metadata update above, so a caller changing
        /// both makes two calls.
        /// </summary>
        [OperationContract]
        UpdateMeasureParticipationAttachmentDataResponse UpdateMeasureParticipationAttachmentData(UpdateMeasureParticipationAttachmentDataRequest request);
        [OperationContract]
        HasMeasureParticipationAttachmentsResponse HasMeasureParticipationAttachments(HasMeasureParticipationAttachmentsRequest request);

    }
}
