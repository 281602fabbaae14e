/*
 * Defines a person field with a FieldDataType, a name, and an optional code, group name, settings
 * and note. It holds the PersonFieldData values recorded for it.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;

namespace Jalbeno.Data.Models;

public partial class PersonField
{
    public int PersonFieldId { get; set; }

    public Jalbeno.DataClasses.FieldDataType DataType { get; set; }

    public string Name { get; set; } = null!;

    public string? Code { get; set; }

    public int Sort { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public string? GroupName { get; set; }

    public string? Settings { get; set; }

    public string? Note { get; set; }

    public byte ShowOnPage { get; set; }

    /// <summary>
    /// A nullable byte, so null is kept apart from 0. ShowOnPage above is a non-nullable byte that
    /// starts at 0.
    /// </summary>
    public byte? KnownField { get; set; }

    public virtual ICollection<PersonFieldData> PersonFieldData { get; set; } = new List<PersonFieldData>();
}
