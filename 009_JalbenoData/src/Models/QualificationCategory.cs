/*
 * Groups qualifications under a name, module number, optional short name and sort order, and lists
 * the qualifications and work areas tied to the category.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class QualificationCategory
{
    public int QualificationCategoryId { get; set; }

    public string Name { get; set; } = null!;

    public int Module { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public string? ShortName { get; set; }

    public int Sort { get; set; }

    public virtual ICollection<Qualification> Qualifications { get; set; } = new List<Qualification>();

    public virtual ICollection<WorkArea> WorkAreas { get; set; } = new List<WorkArea>();
}
