/*
 * Attachment that belongs to one measure participation, identified by id, with a settable sort
 * order.
 */
using Jalbeno.DataClasses.Measures;

namespace Jalbeno.Core.Attachments
{
   public interface IMeasureParticipationDataClassAttachment : IDataClassAttachment
   {
      int MeasureParticipationId { get; }
      int Sort { get; set; }
      ts_DataMeasureParticipation MeasureParticipation { get; }
   }
}
