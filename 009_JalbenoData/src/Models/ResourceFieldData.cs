/*
 * Attaches a resource field type to a resource through two required ids; unlike
 * ProductionFieldData, it has no text value property.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ResourceFieldData
{
    public int ResourceFieldDataId { get; set; }

    public int ResourceId { get; set; }

    public int ResourceFieldTypeId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Resource Resource { get; set; } = null!;

    public virtual ResourceFieldType ResourceFieldType { get; set; }
}
