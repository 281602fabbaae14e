using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>A bonus for Sundays worked beyond WorkSundaysInPeriod.</summary>
    [Serializable]
    public class WorkAtSundayBonusSettings
    {
        public int WorkSundaysInPeriod { get; set; }
    }
}
