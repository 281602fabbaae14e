using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The stand-by share between MinStandbyMinutes and MaxStandbyMinutes.</summary>
    [Serializable]
    public class StandByDutySettings
    {
        public int MinStandbyMinutes { get; set; }
        public int MaxStandbyMinutes { get; set; }
    }
}
