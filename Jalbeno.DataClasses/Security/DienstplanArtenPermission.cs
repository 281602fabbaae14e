/*
 * Three independent bit options of a duty-roster permission that can be combined, where None means
 * no option is set.
 */
using System;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>Options of a duty-roster permission.</summary>
    [Flags]
    public enum DienstplanArtenPermission
    {
        None = 0,
        Activity = 1 << 0,
        Schreiben = 1 << 1,
        ShowSums = 1 << 2,
    }
}
