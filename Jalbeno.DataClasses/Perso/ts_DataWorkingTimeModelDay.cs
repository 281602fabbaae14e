using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A day of a working cycle: its place in the cycle, its shift type and the day-off credit it earns (table WorkingTimeModelDays).</summary>
    [ts_Table("WorkingTimeModelDayId", "WorkingTimeModelDays", "WorkingTimeModelDay")]
    public class ts_DataWorkingTimeModelDay : ts_DataBase
    {
        public int WorkingTimeModelDayId => Get<int>("WorkingTimeModelDayId");
        public int WorkingTimeModelId { get => Get<int>("WorkingTimeModelId"); set => Set("WorkingTimeModelId", value); }
        /// <summary>The day's place in the cycle (0 = its first day).</summary>
        public int DayIndex { get => Get<int>("DayIndex"); set => Set("DayIndex", value); }
        public int? ShiftTypeId { get => Get<int?>("ShiftTypeId"); set => Set("ShiftTypeId", value); }
        public int DayOffCredit { get => Get<int>("DayOffCredit"); set => Set("DayOffCredit", value); }

        /// <summary>The shift type planned on the day; null for a day without one.</summary>
        public ts_DataAZTypen AzTyp => ShiftTypeId is int id && id > 0 ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAZTypen_C, ts_DataAZTypen>(id) : null;
    }
}
