/*
 * Places a resource in a resource container, both through required ids and navigations; Resource
 * starts as null!, and ResourceContainer starts at its default null.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ResourceInContainer
{
    public int ResourceInContainerId { get; set; }

    public int ResourceContainerId { get; set; }

    public int ResourceId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ResourceContainer ResourceContainer { get; set; }

    public virtual Resource Resource { get; set; } = null!;
}
