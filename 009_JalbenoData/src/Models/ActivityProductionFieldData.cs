using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Holds one free-text value for one production field type on one activity.
/// </summary>
public class ActivityProductionFieldData
{
    /// <summary>
    /// unique row identifier and primary key
    /// </summary>
    public int ActivityProductionFieldDataId { get; set; }

    /// <summary>
    /// foreign key pointing to tblActivity.ActivityId
    /// </summary>
    public int ActivityId { get; set; }

    /// <summary>
    /// foreignkey pointing to tblProductionFieldType.ProductionFieldType
    /// </summary>
    public int ProductionFieldTypeId { get; set; }

    /// <summary>
    /// Every field type is stored as text; typed values have to be converted by the reader.
    /// </summary>
    public string? TextValue { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int Uc { get; set; }

    public virtual Activity Activity { get; set; } = null!;

    public virtual ProductionFieldType ProductionFieldType { get; set; } = null!;
}
