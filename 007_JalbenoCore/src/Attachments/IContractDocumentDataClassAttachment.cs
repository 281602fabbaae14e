/*
 * Attachment tied to one contract confirmation, given both as an id and as an object.
 */
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Attachments
{
    public interface IContractDocumentDataClassAttachment : IDataClassAttachment
    {
        int ContractConfirmationId { get; }

        ts_DataContractConfirmation ContractConfirmation { get; }
    }
}
