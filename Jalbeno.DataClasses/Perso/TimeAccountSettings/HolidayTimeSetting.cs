using Jalbeno.Framework.Tools.FeierTage;
using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The time of a holiday that counts as holiday work: for holidays of a kind, or of given codes (HolidayCode, separated by '|'); SundayExtra tells a rule for holidays on a Sunday (true) or on another day (false) apart.</summary>
    [Serializable]
    public class HolidayTimeSetting
    {
        public string HolidayCode { get; set; }
        public ts_FeiertagArt HolidayType { get; set; }
        public bool? SundayExtra { get; set; }
        public TimeRangeSettings TimeRange { get; set; }
    }
}
