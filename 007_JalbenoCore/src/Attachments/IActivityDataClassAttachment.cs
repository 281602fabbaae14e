/*
 * Attachment linked to one activity by id, with a settable sort position.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Attachments
{
   public interface IActivityDataClassAttachment : IDataClassAttachment
   {
      int ActivityId { get; }
      int Sort { get; set; }

      ts_DataActivity Activity { get; }
   }
}
