using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Settings of an account that counts every day when CountEveryDay is set.</summary>
    [Serializable]
    public class EveryDayCountingTimeAccountSettings : IEveryDayCountingTimeAccountSettings
    {
        public bool CountEveryDay { get; set; }
    }
}
