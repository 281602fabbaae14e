using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A working cycle: a sequence of days, each with its shift type, repeated over and over (table WorkingTimeModels).</summary>
    [ts_Table("WorkingTimeModelId", "WorkingTimeModels", "WorkingTimeModel")]
    public class ts_DataWorkingTimeModel : ts_DataBase
    {
        private IList<ts_DataWorkingTimeModelDay> m_days;

        public int WorkingTimeModelId => Get<int>("WorkingTimeModelId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>Day-off credits come from the duty roster entries, not from the cycle's days.</summary>
        public bool IsUsingDayOffCreditsFromDutyRosterEntries { get => Get<bool>("IsUsingDayOffCreditsFromDutyRosterEntries"); set => Set("IsUsingDayOffCreditsFromDutyRosterEntries", value); }

        /// <summary>The days of the cycle in their order (the cycle's length is their number).</summary>
        public IList<ts_DataWorkingTimeModelDay> WorkingTimeModelDays => m_days ??= IsNew ? new List<ts_DataWorkingTimeModelDay>()
            : new ts_DataWorkingTimeModelDay_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.DayIndex).ToList();

        public override string ToString() => Name;
    }
}
