using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Sunday minutes counted from FromMinutes up to ToMinutes, optionally with the Sunday part of Saturday entries and the Monday part of Sunday entries up to MaxTimeOnMonday.</summary>
    [Serializable]
    public class SundayMinutesTimeAccountSettings
    {
        public int FromMinutes { get; set; }
        public int? ToMinutes { get; set; }
        public bool ExcludeNightBonusPeriod { get; set; }
        public bool? HasWorkedOnEveryDay { get; set; }
        /// <summary>Accounts whose shifts do not count as work for HasWorkedOnEveryDay.</summary>
        public List<int> NonWorkingTimeAccountIds { get; set; } = new List<int>();
        [XmlIgnore]
        public IList<ts_DataTimeAccount> NonWorkingTimeAccounts => (NonWorkingTimeAccountIds ?? new List<int>()).Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(id)).Where(n => n != null).ToList();
        public bool IncludeSundayMinutesOfSaturdayEntries { get; set; }
        public bool IncludeMondayMinutesOfSundayEntries { get; set; }
        public TimeSpan? MaxTimeOnMonday { get; set; }
    }
}
