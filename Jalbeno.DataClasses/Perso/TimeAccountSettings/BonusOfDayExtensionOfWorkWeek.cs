using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The bonus multiplier for the WorkDay-th day of an extended work week.</summary>
    [Serializable]
    public class BonusOfDayExtensionOfWorkWeek
    {
        public int WorkDay { get; set; }
        public float Multiplier { get; set; }
    }
}
