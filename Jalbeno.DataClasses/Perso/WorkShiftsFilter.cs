using System;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The shift slots of a roster day a filter looks at (None: all of them).</summary>
    [Flags]
    public enum WorkShiftsFilter
    {
        None = 0,
        First = 1,
        Second = 2,
        Third = 4,
        All = First | Second | Third,
    }
}
