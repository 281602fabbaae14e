/*
 * Attachment service typed to measure participations, with a call that removes every attachment of
 * one participation.
 */
using Jalbeno.DataClasses.Measures;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
   public interface IMeasureParticipationAttachmentToolsService : IAttachmentToolsService<ts_DataMeasureParticipation, IMeasureParticipationDataClassAttachment>
   {
      OperationResult DeleteAttachments(ts_DataMeasureParticipation measureParticipation);
   }
}
