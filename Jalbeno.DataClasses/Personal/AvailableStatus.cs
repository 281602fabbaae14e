using System;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>How far a person status leaves the person available; a set of these filters statuses.</summary>
    [Flags]
    public enum AvailableStatus
    {
        Available = 1 << 0,
        Partially = 1 << 1,
        Unavailable = 1 << 2,
    }
}
