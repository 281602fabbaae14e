using Jalbeno.Framework.Tools;
using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Sleep time: days whose rest is below SleepTimeMinutes count (rounded to hours when InTime), at most UntilPerWeek per week (0: no limit), looking back FreeDays days.</summary>
    [Serializable]
    public class SleepTimeSettings
    {
        public SleepTimeCalculationRule CalculationRule { get; set; }
        public int SleepTimeMinutes { get; set; }
        public int UntilPerWeek { get; set; }
        public int FreeDays { get; set; }
        public bool InTime { get; set; }
        public Round Round { get; set; }
    }
}
