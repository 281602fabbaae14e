using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Weekly overtime from FromMinutes (on top of the contract's full-time week unless IsWeeklyOvertimeBonusFixValue) until UntilMinutes; BonusValue, when set, is paid instead of the minutes.</summary>
    [Serializable]
    public class WeeklyOvertimeSettings
    {
        public int FromMinutes { get; set; }
        public int? UntilMinutes { get; set; }
        public int? BonusValue { get; set; }
        public bool IsWeeklyOvertimeBonusFixValue { get; set; }
        public bool CalcDaysWithoutAzWithContractAz { get; set; }
        public List<int> IgnoredTimeAccountIds { get; set; } = new List<int>();
    }
}
