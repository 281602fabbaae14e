using System;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>What changed on an activity since it was read, one flag a part.</summary>
    [Flags]
    public enum ActivityChanges
    {
        None = 0,
        New = 1,
        Deleted = 2,
        /// <summary>The date moved (start and end with it).</summary>
        DateTime = 4,
        Start = 8,
        End = 16,
        Location = 32,
        ActivityType = 64,
        ActivityTypeChange = ActivityType,
        ActivityStatus = 128,
        ActivityVariant = 256,
        Secret = 512,
        /// <summary>Date, start or end moved.</summary>
        TimeChange = DateTime | Start | End,
    }
}
