using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Settings of the sick account.</summary>
    [Serializable]
    public class SickAccountSettings
    {
        public bool DebitTimeFromQuota { get; set; }
    }
}
