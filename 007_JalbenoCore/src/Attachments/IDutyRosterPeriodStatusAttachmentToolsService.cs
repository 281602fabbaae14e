/*
 * Attachment service for duty roster periods. It reads a single attachment per period instead of a
 * list, and it adds one from a stream.
 */
using System.IO;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.Framework;


namespace Jalbeno.Core.Attachments;

public interface IDutyRosterPeriodStatusAttachmentToolsService : IAttachmentToolsService
{
    OperationResult<IDutyRosterPeriodStatusDataClassAttachment> GetAttachment(ts_DataDutyRosterPeriod drp);

    OperationResult<IDataClassAttachment> AddAttachment(ts_DataDutyRosterPeriod drp, Stream stream, string originalFileName);
}
