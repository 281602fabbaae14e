/*
 * Attachment service typed to role job steps, with deletion of all attachments of one step.
 */
using Jalbeno.DataClasses.Dispo.Role;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
   public interface IRoleJobStepAttachmentToolsService : IAttachmentToolsService<ts_DataRoleJobStep, IRoleJobStepDataClassAttachment>
   {
      OperationResult DeleteAttachments(ts_DataRoleJobStep roleJobStep);
   }
}
