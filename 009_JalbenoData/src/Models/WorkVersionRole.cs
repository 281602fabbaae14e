/*
 * Holds one role of a work version, with its sort order, star flag, count and role type, and links
 * it to auditions, cast roles, qualifications and repertoire entries.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class WorkVersionRole
{
    public int WorkVersionRoleId { get; set; }

    public int WorkVersionId { get; set; }

    public int Sort { get; set; }

    public string Name { get; set; } = null!;

    public bool IsStarRole { get; set; }

    public string? Description { get; set; }

    public int Count { get; set; }

    public int RoleTypeId { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    /// <summary>
    /// Collection navigations start as empty lists, so items can be added to a new instance without
    /// a null check.
    /// </summary>
    public virtual ICollection<AuditionsWorkRole> AuditionsWorkRoles { get; set; } = new List<AuditionsWorkRole>();

    /// <summary>
    /// Reference navigations are declared non-null but hold null until they are assigned.
    /// </summary>
    public virtual RoleType RoleType { get; set; } = null!;

    public virtual ICollection<Role> Roles { get; set; } = new List<Role>();

    public virtual WorkVersion WorkVersion { get; set; } = null!;

    public virtual ICollection<WorkVersionRolesQualification> WorkVersionRolesQualifications { get; set; } = new List<WorkVersionRolesQualification>();

    public virtual ICollection<WorkVersionRolesRepertoire> WorkVersionRolesRepertoires { get; set; } = new List<WorkVersionRolesRepertoire>();
}
