/*
 * Serializable settings of monthly overtime with no logic of their own: a threshold in minutes and
 * two on/off switches.
 */
using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Monthly overtime from FromMinutes.</summary>
    [Serializable]
    public class MonthlyOvertimeSettings
    {
        public int FromMinutes { get; set; }
        public bool OnlyPrensentTime { get; set; }
        public bool WithoutLastMonthOfQuarter { get; set; }
    }
}
