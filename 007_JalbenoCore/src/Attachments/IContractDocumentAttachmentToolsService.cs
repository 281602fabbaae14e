/*
 * Attachment service for contract documents. Attachments hang off contract confirmations. The
 * presence check takes the contract itself and returns a plain bool, not an OperationResult.
 */
using System.Collections.Generic;
using System.IO;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
    public interface IContractDocumentAttachmentToolsService : IAttachmentToolsService
    {
        OperationResult<IContractDocumentDataClassAttachment> AddAttachment(ts_DataContractConfirmation contractConfirmation, Stream stream, string originalFileName);

        OperationResult<IList<IContractDocumentDataClassAttachment>> GetAttachments(ts_DataContractConfirmation contractConfirmation);

        bool HasAttachments(ts_DataContract contract);
    }
}
