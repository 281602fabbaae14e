using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Settings of an account that counts every day when CountEveryDay is set.</summary>
    [Serializable]
    public class EveryDayCountingTimeAccountSettings : IEveryDayCountingTimeAccountSettings
    {
        public bool CountEveryDay { get; set; }
        /// <summary>Scales days (and the monthly CreditValue) by the contract's work percentage.</summary>
        public bool AddDaysByWorkPercent { get; set; }
        /// <summary>Added on the first day of each month.</summary>
        public double CreditValue { get; set; }
        /// <summary>Shifts of these accounts count too, times DebitFactorforOtherAccounts.</summary>
        public List<int> DebitOtherAccountIds { get; set; } = new List<int>();
        public double DebitFactorforOtherAccounts { get; set; } = 1;

        [XmlIgnore]
        public HashSet<ts_DataTimeAccount> DebitOtherAccountHashSet => (DebitOtherAccountIds ?? new List<int>())
            .Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(id)).Where(n => n != null).ToHashSet();
    }
}
