/*
 * Attachment linked by id to a duty roster period; the object property has the type
 * ts_DataDutyRosterPeriod.
 */
using Jalbeno.DataClasses.Perso.DutyRosterRelease;

namespace Jalbeno.Core.Attachments;

public interface IDutyRosterPeriodStatusDataClassAttachment : IDataClassAttachment
{
    int DutyRosterPeriodStatusId { get; }
    
    ts_DataDutyRosterPeriod DutyRosterPeriodStatus { get; }
}
