/*
 * Refers to a work and a person through two required ids. It also holds five collections
 * (productions, resources, resource containers, roles and time flows), each starting as an empty
 * List so that none is null on a new instance.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class WorkVersion
{
    public int WorkVersionId { get; set; }

    public int WorkId { get; set; }

    public int PersonId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; }

    public virtual Work Work { get; set; }

    public virtual ICollection<Production> Productions { get; set; } = new List<Production>();

    public virtual ICollection<Resource> Resources { get; set; } = new List<Resource>();

    public virtual ICollection<ResourceContainer> ResourceContainers { get; set; } = new List<ResourceContainer>();

    public virtual ICollection<WorkVersionRole> WorkVersionRoles { get; set; } = new List<WorkVersionRole>();

    public virtual ICollection<WorkVersionTimeFlow> WorkVersionTimeFlows { get; set; } = new List<WorkVersionTimeFlow>();
}
