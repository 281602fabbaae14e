/*
 * Attachment service typed to measure types, with bulk deletion of all attachments of a measure
 * type.
 */
using Jalbeno.DataClasses.Measures;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
   public interface IMeasureTypeAttachmentToolsService : IAttachmentToolsService<ts_DataMeasureType, IMeasureTypeDataClassAttachment>
   {
      OperationResult DeleteAttachments(ts_DataMeasureType measureType);
   }
}
