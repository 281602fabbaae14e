using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Changes of free days between the debit and the actual duty roster: MinCountFreeDaysPerWeek free days a week are kept.</summary>
    [Serializable]
    public class DebitActualTimeAccountSettings
    {
        public int MinCountFreeDaysPerWeek { get; set; }
    }
}
