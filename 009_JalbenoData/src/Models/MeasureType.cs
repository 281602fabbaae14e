/*
 * Describes a measure type with a name, sort order, category, priority, estimated cost and
 * duration, and exposes its attachment rows through the attachment interface. Its collections link
 * it to groups, participations, activities, and required-type rows for departments, persons and
 * qualifications. Each collection starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class MeasureType : Jalbeno.Data.Interfaces.IHasGetAttachments<MeasureTypeAttachment>
{
    /// <summary>
    /// Returns the MeasureTypeAttachments collection itself rather than a copy, so callers see
    /// later changes to it. If that property was set to null, null is returned.
    /// </summary>
    public IEnumerable<MeasureTypeAttachment> GetAttachments()
    {
        return MeasureTypeAttachments;
    }

    public int MeasureTypeId { get; set; }

    public string Name { get; set; } = null!;

    public string? Description { get; set; }

    public short Sort { get; set; }

    public string? ReoccurenceSettings { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// Non-nullable, and paired with the MeasureTypeCategory navigation at the end. That navigation
    /// starts as null! and must be loaded or assigned before it is read.
    /// </summary>
    public int MeasureTypeCategoryId { get; set; }

    public int MeasureTypePriorityId { get; set; }

    public decimal? EstimatedCosts { get; set; }

    /// <summary>
    /// Nullable, so no person need be set; the CarriedOutByPerson navigation is nullable to match.
    /// </summary>
    public int? CarriedOutByPersonId { get; set; }

    public bool IsExtern { get; set; }

    public short? DurationMinutes { get; set; }

    public virtual Person? CarriedOutByPerson { get; set; }

    public virtual ICollection<DepartmentRequiredMeasureType> DepartmentRequiredMeasureTypes { get; set; } = new List<DepartmentRequiredMeasureType>();

    public virtual ICollection<MeasureGroupContent> MeasureGroupContents { get; set; } = new List<MeasureGroupContent>();

    public virtual ICollection<MeasureParticipation> MeasureParticipations { get; set; } = new List<MeasureParticipation>();

    public virtual ICollection<MeasureTypeAttachment> MeasureTypeAttachments { get; set; } = new List<MeasureTypeAttachment>();

    public virtual ICollection<MeasureTypesInActivity> MeasureTypesInActivities { get; set; } = new List<MeasureTypesInActivity>();

    public virtual ICollection<PersonRequiredMeasureType> PersonRequiredMeasureTypes { get; set; } = new List<PersonRequiredMeasureType>();

    public virtual ICollection<QualificationRequiredMeasureType> QualificationRequiredMeasureTypes { get; set; } = new List<QualificationRequiredMeasureType>();

    public virtual MeasureTypeCategory MeasureTypeCategory { get; set; } = null!;

    public virtual MeasureTypePriority MeasureTypePriority { get; set; } = null!;
}
