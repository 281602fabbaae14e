/*
 * Maps a row of DutyRosterPeriodStatuses: a name, a print caption and flags that mark a status as
 * draft, released, read-only, closed or IsSickCloseStatus.
 */
namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    /// <summary>A release state of a duty roster period: draft, released, closed, ... (table DutyRosterPeriodStatuses).</summary>
    [ts_Table("DutyRosterPeriodStatusId", "DutyRosterPeriodStatuses", "DutyRosterPeriodStatus")]
    public class ts_DataDutyRosterPeriodStatus : ts_DataBase
    {
        public int DutyRosterPeriodStatusId => Get<int>("DutyRosterPeriodStatusId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string PrintCaption { get => Get<string>("PrintCaption"); set => Set("PrintCaption", value); }
        public bool IsDraftStatus { get => Get<bool>("IsDraftStatus"); set => Set("IsDraftStatus", value); }
        public bool IsReleasedStatus { get => Get<bool>("IsReleasedStatus"); set => Set("IsReleasedStatus", value); }
        public bool IsReadOnlyStatus { get => Get<bool>("IsReadOnlyStatus"); set => Set("IsReadOnlyStatus", value); }
        /// <summary>
        /// Second name for IsReadOnlyStatus. It reads the same column and has no setter.
        /// </summary>
        public bool IsReadonlyStatus => IsReadOnlyStatus;
        public bool IsClosedStatus { get => Get<bool>("IsClosedStatus"); set => Set("IsClosedStatus", value); }
        public bool IsSickCloseStatus { get => Get<bool>("IsSickCloseStatus"); set => Set("IsSickCloseStatus", value); }

        /// <summary>
        /// The name is what shows in lists. It is also what the workflow's ToString prints for its
        /// from and to statuses.
        /// </summary>
        public override string ToString() => Name;
    }
}
