/*
 * Defines a field for travel steps by name, code, group name and data type, with settings, filter
 * settings and display flags; TravelStepFieldData holds the values stored for it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Benutzerfelder
/// </summary>
public partial class TravelStepFieldType
{
    public int TravelStepFieldTypeId { get; set; }

    public string Name { get; set; } = null!;

    public string? Code { get; set; }

    public string? GroupName { get; set; }

    /// <summary>
    /// DataType is a short code, and Settings and FilterSettings are free strings that this class
    /// stores without parsing.
    /// </summary>
    public short DataType { get; set; }

    public string? Settings { get; set; }

    public string? Note { get; set; }

    public short Sort { get; set; }

    public bool IsInactive { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string? FilterSettings { get; set; }

    public bool ShowInSummery { get; set; }

    public virtual ICollection<TravelStepFieldData> TravelStepFieldData { get; set; } = new List<TravelStepFieldData>();
}
