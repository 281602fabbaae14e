using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    public class ts_DataDutyRosterPeriodStatus_C : ts_DataBase_C<ts_DataDutyRosterPeriodStatus>
    {
        public ts_DataDutyRosterPeriodStatus_C(TsDBA connection) : base(connection) { }
        public ts_DataDutyRosterPeriodStatus_C(TsDBA connection, int statusId) : base(connection, statusId) { }

        /// <summary>The status a period has before its first release; null when none is marked as draft.</summary>
        public static ts_DataDutyRosterPeriodStatus GetDraftStatus()
            => Global.ts_evt.DataCache.GetMasterDataList<ts_DataDutyRosterPeriodStatus_C, ts_DataDutyRosterPeriodStatus>().FirstOrDefault(s => s.IsDraftStatus);
    }
}
