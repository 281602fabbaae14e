using Jalbeno.DataClasses.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Settings of the year-debit accounts: the accounts that count as presence (none: every working day).</summary>
    [Serializable]
    public class YearDebitSettings
    {
        public List<int> PresenceTimeAccountIds { get; set; } = new List<int>();
        [XmlIgnore]
        public IList<ts_DataTimeAccount> PresenceTimeAccounts => (PresenceTimeAccountIds ?? new List<int>()).Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(id)).Where(n => n != null).ToList();
    }
}
