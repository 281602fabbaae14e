/*
 * Service contract for measure type attachments that mirrors the activity and measure
 * participation contracts with nine operations: single fetch, list, file read, add, single and
 * bulk delete, metadata and content updates, and an existence check. Every operation takes one
 * request object and returns one response object.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureType
{
    [ServiceContract]
    public interface IMeasureTypeAttachmentService
    {
        [OperationContract]
        GetMeasureTypeAttachmentResponse GetMeasureTypeAttachment(GetMeasureTypeAttachmentRequest request);

        [OperationContract]
        GetMeasureTypeAttachmentsResponse GetMeasureTypeAttachments(GetMeasureTypeAttachmentsRequest request);

        [OperationContract]
        GetMeasureTypeAttachmentDataResponse GetMeasureTypeAttachmentData(GetMeasureTypeAttachmentDataRequest request);

        [OperationContract]
        AddMeasureTypeAttachmentResponse AddMeasureTypeAttachment(AddMeasureTypeAttachmentRequest request);

        [OperationContract]
        DeleteMeasureTypeAttachmentResponse DeleteMeasureTypeAttachment(DeleteMeasureTypeAttachmentRequest request);

        /// <summary>
        /// Bulk counterpart of the single delete above, with its own request and response types.
        /// </summary>
        [OperationContract]
        DeleteMeasureTypeAttachmentsResponse DeleteMeasureTypeAttachments(DeleteMeasureTypeAttachmentsRequest request);

        [OperationContract]
        UpdateMeasureTypeAttachmentResponse UpdateMeasureTypeAttachment(UpdateMeasureTypeAttachmentRequest request);

        [OperationContract]
        UpdateMeasureTypeAttachmentDataResponse UpdateMeasureTypeAttachmentData(UpdateMeasureTypeAttachmentDataRequest request);
        [OperationContract]
        HasMeasureTypeAttachmentsResponse HasMeasureTypeAttachments(HasMeasureTypeAttachmentsRequest request);

    }
}
