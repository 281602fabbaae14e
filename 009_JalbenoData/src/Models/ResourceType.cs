/*
 * Defines a resource type inside one ResourceTypeCategory, with name, short name, sort order and
 * an IsSpecial flag, and lists its resources and activity type links.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ResourceType
{
    public int ResourceTypeId { get; set; }

    public string Name { get; set; } = null!;

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public string? ShortName { get; set; }

    public short Sort { get; set; }

    public int ResourceTypeCategoryId { get; set; }

    public bool IsSpecial { get; set; }

    public virtual ICollection<ActivityTypeResourceType> ActivityTypeResourceTypes { get; set; } = new List<ActivityTypeResourceType>();

    public virtual ICollection<Resource> Resources { get; set; } = new List<Resource>();

    /// <summary>
    /// Null on a new instance despite its type; ResourceTypeCategoryId is the non-nullable key
    /// beside it and defaults to 0.
    /// </summary>
    public virtual ResourceTypeCategory ResourceTypeCategory { get; set; } = null!;
}
