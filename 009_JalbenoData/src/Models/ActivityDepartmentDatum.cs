using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Links one activity to one department and carries the per-department display colours, visibility
/// and shift settings. Both navigations are declared non-null, so a row is only meaningful with an
/// existing activity and department.
/// </summary>
public class ActivityDepartmentDatum
{
    /// <summary>
    /// unique identifier that corresponds to a department and an activity
    /// </summary>
    public int ActivityDepartmentDataId { get; set; }

    /// <summary>
    /// identifies an activity
    /// </summary>
    public int ActivityId { get; set; }

    /// <summary>
    /// identifies a department
    /// </summary>
    public int DepartmentId { get; set; }

    /// <summary>
    /// background colour for activity when displaying in Caleido
    /// </summary>
    public int BackColor { get; set; }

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

    public string? Note { get; set; }

    public bool IsNotVisible { get; set; }

    /// <summary>
    /// Nullable, so "not set" stays apart from a shift count of zero.
    /// </summary>
    public double? ShiftCount { get; set; }

    /// <summary>
    /// Stored as an int alongside BackColor; both are plain integers, not a colour type.
    /// </summary>
    public int ForeColor { get; set; }

    public bool IsCanceledActivityPayLiable { get; set; }

    public virtual Activity Activity { get; set; } = null!;

    public virtual Department Department { get; set; } = null!;
}
