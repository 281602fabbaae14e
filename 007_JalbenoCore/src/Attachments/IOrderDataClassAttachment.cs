/*
 * Attachment tied to one order by id, with a settable sort position.
 */
using Jalbeno.DataClasses.Budget;

namespace Jalbeno.Core.Attachments
{
   public interface IOrderDataClassAttachment : IDataClassAttachment
   {
      int OrderId { get; }
      int Sort { get; set; }
      ts_DataOrder Order { get; }
   }
}
