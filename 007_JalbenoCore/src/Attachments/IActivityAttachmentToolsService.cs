/*
 * Attachment service typed to activities, with a call that deletes every attachment of one
 * activity.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments;

public interface IActivityAttachmentToolsService : Core.Attachments.IAttachmentToolsService<ts_DataActivity, IActivityDataClassAttachment>
{
   OperationResult DeleteAttachments(ts_DataActivity activity);
}
