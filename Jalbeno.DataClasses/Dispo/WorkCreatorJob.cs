using System;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>What a creator did for a work (WorkCreators.Job), as flags; the tree names none of them, so they print as numbers.</summary>
    [Flags]
    public enum WorkCreatorJob
    {
        None = 0
    }
}
