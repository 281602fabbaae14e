using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Saturday minutes counted from FromMinutes up to ToMinutes; HasWorkedOnEveryDay, when set, requires (or excludes) work on each day of the week.</summary>
    [Serializable]
    public class SaturdayMinutesTimeAccountSettings
    {
        public int FromMinutes { get; set; }
        public int? ToMinutes { get; set; }
        public bool ExcludeNightBonusPeriod { get; set; }
        public bool? HasWorkedOnEveryDay { get; set; }
        /// <summary>Accounts whose shifts do not count as work for HasWorkedOnEveryDay.</summary>
        public List<int> NonWorkingTimeAccountIds { get; set; } = new List<int>();
        [XmlIgnore]
        public IList<ts_DataTimeAccount> NonWorkingTimeAccounts => (NonWorkingTimeAccountIds ?? new List<int>()).Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(id)).Where(n => n != null).ToList();
    }
}
