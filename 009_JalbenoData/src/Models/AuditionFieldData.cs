using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Data attributes for audition
/// </summary>
public class AuditionFieldData
{
    /// <summary>
    /// unique row identifier and primary key
    /// </summary>
    public int AuditionFieldDataId { get; set; }

    /// <summary>
    /// foreign key pointing to tblAudition.AuditionId
    /// </summary>
    public int AuditionId { get; set; }

    /// <summary>
    /// foreign key pointing to tblAuditionFieldType.AuditionFieldTypeId
    /// </summary>
    public int AuditionFieldTypeId { get; set; }

    /// <summary>
    /// All audition field values are stored as text whatever the field type.
    /// </summary>
    public string? TextValue { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int? Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int? Uc { get; set; }

    public virtual Audition Audition { get; set; } = null!;

    public virtual AuditionFieldType AuditionFieldType { get; set; } = null!;
}
