/*
 * Represents a qualification inside one QualificationCategory, with a name, optional short name
 * and sort order, and links to the people holding it, required measure types, roles, role types
 * and work version roles. Nothing in this class stops several qualifications of one category from
 * setting IsMainQualificationOfCategory.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Qualification
{
    public int QualificationId { get; set; }

    public int QualificationCategoryId { get; set; }

    public string Name { get; set; } = null!;

    public DateTime Lm { get; set; }

    /// <summary>
    /// Um and Uc are non-nullable ints here, unlike several other models where they are int?, so
    /// they default to 0 rather than null when unset.
    /// </summary>
    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public int Sort { get; set; }

    public string? ShortName { get; set; }

    /// <summary>
    /// Zeigt an, wenn bei der QualificationCategory dieser Wert angegeben ist, ist dieses die des Hauptberufteils
    /// </summary>
    public bool IsMainQualificationOfCategory { get; set; }

    public virtual ICollection<QualificationPerson> QualificationPeople { get; set; } = new List<QualificationPerson>();

    public virtual ICollection<QualificationRequiredMeasureType> QualificationRequiredMeasureTypes { get; set; } = new List<QualificationRequiredMeasureType>();

    public virtual ICollection<QualificationRole> QualificationRoles { get; set; } = new List<QualificationRole>();

    public virtual QualificationCategory QualificationCategory { get; set; } = null!;

    public virtual ICollection<RoleType> RoleTypes { get; set; } = new List<RoleType>();

    public virtual ICollection<WorkVersionRolesQualification> WorkVersionRolesQualifications { get; set; } = new List<WorkVersionRolesQualification>();
}
