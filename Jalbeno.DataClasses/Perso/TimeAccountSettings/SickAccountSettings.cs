using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Settings of the sick account.</summary>
    [Serializable]
    public class SickAccountSettings
    {
        public bool DebitTimeFromQuota { get; set; }
        /// <summary>Whether a sick shift keeps the times of the shift it replaces.</summary>
        public bool KeepWorkingTimePeriod { get; set; }
    }
}
