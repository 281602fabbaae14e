/*
 * Service contract for contract document attachments with eight request/response operations: fetch
 * one attachment, list a document's attachments, read file bytes, add, delete one, update
 * metadata, replace content, and a per-document check. Unlike the activity contract, it has no
 * operation that deletes all attachments of a document.
 */
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.Contract
{
    [ServiceContract]
    public interface IContractDocumentAttachmentService
    {
        [OperationContract]
        GetContractDocumentAttachmentResponse GetContractDocumentAttachment(GetContractDocumentAttachmentRequest request);

        [OperationContract]
        GetContractDocumentAttachmentsResponse GetContractDocumentAttachments(GetContractDocumentAttachmentsRequest request);

        [OperationContract]
        GetContractDocumentAttachmentDataResponse GetContractDocumentAttachmentData(GetContractDocumentAttachmentDataRequest request);

        [OperationContract]
        AddContractDocumentAttachmentResponse AddContractDocumentAttachment(AddContractDocumentAttachmentRequest request);

        [OperationContract]
        DeleteContractDocumentAttachmentResponse DeleteContractDocumentAttachment(DeleteContractDocumentAttachmentRequest request);

        [OperationContract]
        UpdateContractDocumentAttachmentResponse UpdateContractDocumentAttachment(UpdateContractDocumentAttachmentRequest request);

        /// <summary>
        /// Its request carries the content as a byte array rather than a stream, so the whole file
        /// is held in memory at once.
        /// </summary>
        [OperationContract]
        UpdateContractDocumentAttachmentDataResponse UpdateContractDocumentAttachmentData(UpdateContractDocumentAttachmentDataRequest request);
        [OperationContract]
        HasContractDocumentAttachmentsResponse HasContractDocumentAttachments(HasContractDocumentAttachmentsRequest request);

    }
}
