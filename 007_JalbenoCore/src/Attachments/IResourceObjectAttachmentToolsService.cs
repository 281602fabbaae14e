/*
 * Attachment service typed to resource objects, with bulk deletion and a presence check per
 * object.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
    public interface IResourceObjectAttachmentToolsService : IAttachmentToolsService<ts_DataResourceObject, IResourceObjectDataClassAttachment>
    {
        OperationResult DeleteAttachments(ts_DataResourceObject resourceObject);
        /// <summary>
        /// Batch lookup over many resource objects that returns one list.
        /// </summary>
        new OperationResult<IList<IResourceObjectDataClassAttachment>> GetAttachments(
            IEnumerable<ts_DataResourceObject> resourceObjects);

        OperationResult<bool> HasAttachments(ts_DataResourceObject resourceObject);
    }
}
