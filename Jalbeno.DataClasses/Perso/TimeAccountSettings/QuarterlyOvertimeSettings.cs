using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Quarterly overtime from FromMinutes; SubstractMonthlyHours deducts what the months already counted.</summary>
    [Serializable]
    public class QuarterlyOvertimeSettings
    {
        public int FromMinutes { get; set; }
        public bool SubstractMonthlyHours { get; set; }
    }
}
