/*
 * Defines a custom field for resources: name, optional code and group, a FieldDataType, visibility
 * and resource category restrictions, sort order and free settings text, and lists the values
 * stored for resources and resource objects.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;

namespace Jalbeno.Data.Models;

public class ResourceFieldType
{
    public int ResourceFieldTypeId { get; set; }

    public string Name { get; set; } = null!;

    public string? Code { get; set; }

    public string? GroupName { get; set; }

    /// <summary>
    /// Uses the FieldDataType enum from Jalbeno.DataClasses, the same enum type ProductionFieldType
    /// uses for its DataType.
    /// </summary>
    public FieldDataType DataType { get; set; }

    /// <summary>
    /// Bei Stammdaten als halbe Tasten einblendbar
    /// </summary>
    public byte IsVisibleInOn { get; set; }

    /// <summary>
    /// Auf einzelnen Beruf beschränken
    /// </summary>
    public byte ResourceTypeCategory { get; set; }

    public string? Note { get; set; }

    public short Sort { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string? Settings { get; set; }

    public virtual ICollection<ResourceFieldData> ResourceFieldData { get; set; } = new List<ResourceFieldData>();

    public virtual ICollection<ResourceObjectFieldData> ResourceObjectFieldData { get; set; } = new List<ResourceObjectFieldData>();
}
