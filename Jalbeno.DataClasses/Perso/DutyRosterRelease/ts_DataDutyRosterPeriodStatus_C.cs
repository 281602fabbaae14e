using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    public class ts_DataDutyRosterPeriodStatus_C : ts_DataBase_C<ts_DataDutyRosterPeriodStatus>
    {
        public ts_DataDutyRosterPeriodStatus_C(TsDBA connection) : base(connection) { }
        public ts_DataDutyRosterPeriodStatus_C(TsDBA connection, int statusId) : base(connection, statusId) { }
    }
}
