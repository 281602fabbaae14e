using System;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>An account a counting formula counts: only on days with working time, or on every day (EveryDayCount: also without a shift).</summary>
    [Serializable]
    public class CountingAccount
    {
        public int TimeAccountId { get; set; }
        public bool RequiresWorkingTime { get; set; }
        public bool EveryDayCount { get; set; }

        [XmlIgnore]
        public ts_DataTimeAccount Account => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(TimeAccountId);
    }
}
