/*
 * Defines a configurable field for auditions: name, optional code and group name, a FieldDataType,
 * Settings text and a note. Its stored values hang off AuditionFieldData, and
 * AuditionTypesAuditionFieldTypes links it to the audition types that use it.
 */
using System;

using System.Collections.Generic;

using Jalbeno.DataClasses;

namespace Jalbeno.Data.Models;

public class AuditionFieldType
{
    public int AuditionFieldTypeId { get; set; }

    public short ModulFlag { get; set; }

    public string Name { get; set; } = null!;

    public string Code { get; set; } 

    public string GroupName { get; set; }

    public FieldDataType DataType { get; set; }

    public string Settings { get; set; }

    public string Note { get; set; }

    public bool IsInactive { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<AuditionFieldData> AuditionFieldData { get; set; } = new List<AuditionFieldData>();

    public virtual ICollection<AuditionTypesAuditionFieldType> AuditionTypesAuditionFieldTypes { get; set; } = new List<AuditionTypesAuditionFieldType>();
}
