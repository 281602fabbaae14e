using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Settings of an account of other working time.</summary>
    [Serializable]
    public class OtherWorkingTimeAccountSettings
    {
        public bool PrefersNoRegularWorkingTime { get; set; }
    }
}
