/*
 * Stage attachment service on the non-generic base; it lists the attachments for one location
 * object.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
   public interface IStageAttachmentToolsService : IAttachmentToolsService
   {
      OperationResult<IList<IStageDataClassAttachment>> GetAttachments(ts_DataLocation location);
   }
}
