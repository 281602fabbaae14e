/*
 * Attachment service typed to productions. It adds a lookup that takes a list of productions and
 * returns one combined list.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
    public interface IProductionAttachmentToolsService : IAttachmentToolsService<ts_DataProduction, IProductionDataClassAttachment>
    {
        OperationResult<IList<IProductionDataClassAttachment>> GetAttachments(IList<ts_DataProduction> productions);
    }
}
