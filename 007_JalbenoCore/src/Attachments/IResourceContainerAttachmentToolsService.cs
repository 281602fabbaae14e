/*
 * Attachment service typed to resource containers, in the same shape as the resource variant. It
 * has bulk deletion per container and a thumbnail stream read whose makeLocalCopy defaults to
 * true.
 */
using System.IO;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments;

public interface IResourceContainerAttachmentToolsService : IAttachmentToolsService<ts_DataResourceContainer, IResourceContainerDataClassAttachment>
{
    OperationResult DeleteAttachments(ts_DataResourceContainer resourceContainer);
    OperationResult<Stream> GetAttachmentThumbnailData(IResourceContainerDataClassAttachment attachment, bool makeLocalCopy = true);
}
