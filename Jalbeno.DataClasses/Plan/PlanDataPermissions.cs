using System;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The options of a plans permission (ts_DataPermission.OptionsFlag).</summary>
    [Flags]
    public enum PlanDataPermissions
    {
        None = 0,
        CanDefinePlanPermissions = 1,
        ShouldBeRecvieEmailNotifications = 2,
    }
}
