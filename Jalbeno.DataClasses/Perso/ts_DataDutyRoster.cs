using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A contract's duty-roster row of one day and roster type (table DutyRosters), holding up to three shifts.</summary>
    [ts_Table("DutyRosterId", "DutyRosters", "DutyRoster")]
    public class ts_DataDutyRoster : ts_DataBase
    {
        public int DutyRosterId => Get<int>("DutyRosterId");
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", value.Date); }
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public int DutyRosterTypeId { get => Get<int>("DutyRosterTypeId"); set => Set("DutyRosterTypeId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        public ts_DataContract Contract => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContract_C, ts_DataContract>(ContractId);
        public ts_DataRosterType DutyRosterType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRosterType_C, ts_DataRosterType>(DutyRosterTypeId);

        /// <summary>The shift of the slot; an empty shift when the slot is unused.</summary>
        public DutyDayShift GetShift(ts_Schicht shift)
        {
            var n = (int)shift;
            var typeId = Get<int?>("ShiftTypeId" + n) ?? 0;
            var type = typeId > 0 ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAZTypen_C, ts_DataAZTypen>(typeId) : null;
            return new DutyDayShift(Date, shift, Get<TimeSpan?>("StartTime" + n), Get<TimeSpan?>("EndTime" + n), type,
                Get<string>("ShiftNote" + n), Get<int?>("WorkingMinutes" + n) ?? 0);
        }
    }
}
