/*
 * Attachment tied to one location by id, with a settable sort position.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Attachments
{
   public interface IStageDataClassAttachment : IDataClassAttachment
   {
      int LocationId { get; }
      int Sort { get; set; }
      ts_DataLocation Location { get; }
   }
}
