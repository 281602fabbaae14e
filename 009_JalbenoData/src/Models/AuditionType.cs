/*
 * Audition type owned by one OwnerGroup, holding its auditions and its sorted field assignments
 * through the AuditionTypesAuditionFieldTypes join entity.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class AuditionType
{
    public int AuditionTypeId { get; set; }

    /// <summary>
    /// Non-nullable foreign key for OwnerGroup, so every audition type belongs to an owner group.
    /// </summary>
    public int OwnerGroupId { get; set; }

    public string Name { get; set; } = null!;

    public bool IsInactive { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<AuditionTypesAuditionFieldType> AuditionTypesAuditionFieldTypes { get; set; } = new List<AuditionTypesAuditionFieldType>();

    public virtual ICollection<Audition> Auditions { get; set; } = new List<Audition>();

    public virtual OwnerGroup OwnerGroup { get; set; }
}
