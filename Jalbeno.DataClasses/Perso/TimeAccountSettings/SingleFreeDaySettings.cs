using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Single free days; IsWorkPensumDependent scales by the work percentage.</summary>
    [Serializable]
    public class SingleFreeDaySettings
    {
        public bool IsWorkPensumDependent { get; set; }
    }
}
