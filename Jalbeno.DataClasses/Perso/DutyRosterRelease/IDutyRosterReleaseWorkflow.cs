using Jalbeno.DataClasses.Kontakt;

namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    /// <summary>A step of a release model: from which status to which, and what follows (copy, notification, mail).</summary>
    public interface IDutyRosterReleaseWorkflow
    {
        ts_DataDutyRosterPeriodStatus FromStatus { get; }
        ts_DataDutyRosterPeriodStatus ToStatus { get; }
        bool NotifyHeadOfDepartment { get; }
        ts_DataRosterType CopyDutyRosterTarget { get; }
        ts_DataMailingList MailingList { get; }
    }
}
