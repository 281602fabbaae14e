using System;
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
    }
}
