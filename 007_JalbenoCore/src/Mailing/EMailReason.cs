using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// Values are implicit, 0 to 6 in declaration order, so inserting or reordering members
    /// renumbers them.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum EMailReason
    {
        RapportReceiver,
        DutyRosterReceiver,
        DutyRosterReleaseMailingList,
        DutyRosterReleaseHeadOfDepartment,
        ActivityMailMailinglist,
        DutyRosterPrintReceiver,
        ProductionMailingList,
        // The names the duty roster release uses for the two release mails (aliases: they take no new numbers).
        DutyRosterRelease = DutyRosterReleaseMailingList,
        DutyRosterReleaseToDepartment = DutyRosterReleaseHeadOfDepartment,
    }
}
