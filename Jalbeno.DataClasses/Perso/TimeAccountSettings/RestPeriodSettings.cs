using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The rest periods that earn a bonus when they are too short.</summary>
    [Serializable]
    public class RestPeriodSettings
    {
        public List<RestPeriodSetting> RestPeriods { get; set; } = new List<RestPeriodSetting>();
    }
}
