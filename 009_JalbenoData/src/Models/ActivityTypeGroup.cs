using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Links an activity type to an owner group. Both navigations are required.
/// </summary>
public class ActivityTypeGroup
{
    public int ActivityTypeGroupId { get; set; }

    public int ActivityTypeId { get; set; }

    /// <summary>
    /// Non-nullable, so every link names exactly one owner group.
    /// </summary>
    public int OwnerGroupId { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int Uc { get; set; }

    public virtual ActivityType ActivityType { get; set; } = null!;

    public virtual OwnerGroup OwnerGroup { get; set; } = null!;
}
