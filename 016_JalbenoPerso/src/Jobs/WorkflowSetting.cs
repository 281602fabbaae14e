/*
 * XML-serializable record that ties a transition between two status ids to a notify flag, optional
 * copy-target and mailing-list ids, and a day count.
 */
using System.Xml.Serialization;

namespace Jalbeno.Perso.Jobs;

[XmlRoot]
public class WorkflowSetting
{
    public int FromStatusId { get; set; }
    public int ToStatusId { get; set; }
    public bool NotifyHeadOfDepartment { get; set; }
    public int? CopyDutyRosterTargetId { get; set; }
    public int? MailingListId { get; set; }
    public int NumberOfPassedDays { get; set; }
}
