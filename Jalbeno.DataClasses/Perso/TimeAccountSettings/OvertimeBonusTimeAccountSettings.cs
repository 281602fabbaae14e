using Jalbeno.DataClasses.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Settings of the overtime-bonus account: the bonus from WeeklyOrMonthlyOvertimeBonusFromMinutes (fixed, or on top of the debit time), leaving out shifts of the excluded accounts.</summary>
    [Serializable]
    public class OvertimeBonusTimeAccountSettings
    {
        /// <summary>How the overtime bonus is counted (per day, week, month, working cycle, ...).</summary>
        public ts_DataPersoParameter.ts_UeberStdZu OvertimeBonus { get; set; }
        public int WeeklyOrMonthlyOvertimeBonusFromMinutes { get; set; }
        public bool IsWeeklyOvertimeBonusFixValue { get; set; }
        public List<int> ExcludedTimeAccountIds { get; set; } = new List<int>();
        [XmlIgnore]
        public IList<ts_DataTimeAccount> ExcludedTimeAccounts => (ExcludedTimeAccountIds ?? new List<int>()).Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(id)).Where(n => n != null).ToList();
    }
}
