using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Minutes added to the threshold on days with a shift of the account TimeAccountId (only when it is the day's only account, if OnlyIfSingleAccount).</summary>
    [Serializable]
    public class MinuteOffsetRule
    {
        public int TimeAccountId { get; set; }
        public bool OnlyIfSingleAccount { get; set; }
        public int Offset { get; set; }
    }
}
