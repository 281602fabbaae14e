using System;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>Options of a contract-data permission; Show (older name Viewable): the group's contracts may be seen.</summary>
    [Flags]
    public enum ContractDataPermissions
    {
        None = 0,
        Show = 1 << 0,
        Viewable = Show,
    }
}
