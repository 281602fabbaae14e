/*
 * Attachment linked to one role job step by id, with a settable sort order.
 */
using Jalbeno.DataClasses.Dispo.Role;

namespace Jalbeno.Core.Attachments
{
   public interface IRoleJobStepDataClassAttachment : IDataClassAttachment
   {
      int RoleJobStepId { get; }
      int Sort { get; set; }
      ts_DataRoleJobStep RoleJobStep { get; }
   }
}
