/*
 * Attachment service typed to resources. It adds bulk deletion per resource and a thumbnail read
 * whose makeLocalCopy is true unless given.
 */
using System.IO;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
    public interface IResourceAttachmentToolsService : IAttachmentToolsService<ts_DataResource, IResourceDataClassAttachment>
    {
        OperationResult DeleteAttachments(ts_DataResource resource);
        OperationResult<Stream> GetAttachmentThumbnailData(IResourceDataClassAttachment attachment, bool makeLocalCopy = true);
    }
}
