using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>Minutes of a duty roster day booked on a cost unit (table CostUnitWorkingTimes).</summary>
    [ts_Table("CostUnitWorkingTimeId", "CostUnitWorkingTimes", "CostUnitWorkingTime")]
    public class ts_DataCostUnitWorkingTime : ts_DataBase
    {
        private ts_DataDutyRoster m_shiftDay;

        public int CostUnitWorkingTimeId => Get<int>("CostUnitWorkingTimeId");
        public int DutyRosterId { get => Get<int>("DutyRosterId"); set => Set("DutyRosterId", value); }
        public int? CostUnitId { get => Get<int?>("CostUnitId"); set => Set("CostUnitId", value); }
        public int Minutes { get => Get<int>("Minutes"); set => Set("Minutes", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>The shift slot of the day the minutes belong to (none when the row keeps no slot).</summary>
        public ts_Schicht Shift { get => Get<ts_Schicht>("Shift"); set => Set("Shift", value); }

        /// <summary>The duty roster day the minutes belong to (set by the loader, else read by key).</summary>
        public ts_DataDutyRoster ShiftDay
        {
            get => m_shiftDay ??= ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDutyRoster_C, ts_DataDutyRoster>(DutyRosterId);
            set { m_shiftDay = value; if (value != null) DutyRosterId = value.DutyRosterId; }
        }

        public ts_DataCostUnit CostUnit => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(CostUnitId);
    }
}
