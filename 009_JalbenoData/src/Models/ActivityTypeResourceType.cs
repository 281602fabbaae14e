using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Links an activity type to a resource type. Both keys are required, and the audit user columns
/// are non-nullable.
/// </summary>
public class ActivityTypeResourceType
{
    public int ActivityTypeResourceTypeId { get; set; }

    public int ActivityTypeId { get; set; }

    public int ResourceTypeId { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int Uc { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int Um { get; set; }

    public virtual ActivityType ActivityType { get; set; } = null!;

    public virtual ResourceType ResourceType { get; set; } = null!;
}
