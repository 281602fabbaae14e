using System;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Global;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Daily overtime from FromMinutes, with offsets by account.</summary>
    [Serializable]
    public class DailyOvertimeSettings
    {
        public int FromMinutes { get; set; }
        public FromMinutesMode FromMinutesMode { get; set; }
        public List<MinuteOffsetRule> MinuteOffsetRules { get; set; } = new List<MinuteOffsetRule>();
        /// <summary>The account that counts the days with overtime; 0 for none.</summary>
        public int CounterAccountForOccurrenceId { get; set; }
        [XmlIgnore]
        public ts_DataTimeAccount CounterAccountForOccurrenceForOccurrence => CounterAccountForOccurrenceId == 0 ? null
            : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(CounterAccountForOccurrenceId);
    }
}
