using System;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>Options of an activity-data permission.</summary>
    [Flags]
    public enum ActivityDataPermissions
    {
        None = 0,
        SecretContactData = 1 << 0,
        WriteSecret = 1 << 1,
    }
}
