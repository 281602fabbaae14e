/*
 * Attachment linked to one measure type by id, with a settable sort order.
 */
using Jalbeno.DataClasses.Measures;

namespace Jalbeno.Core.Attachments
{
   public interface IMeasureTypeDataClassAttachment : IDataClassAttachment
   {
      int MeasureTypeId { get; }
      int Sort { get; set; }
      ts_DataMeasureType MeasureType { get; }
   }
}
