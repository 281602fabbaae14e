/*
 * Joins a work version role to a qualification, keeping each side both as an integer id and as a
 * navigation property that starts out null.
 */
using System;

namespace Jalbeno.Data.Models;

public class WorkVersionRolesQualification
{
    public int WorkVersionRoleQualificationId { get; set; }

    public int WorkVersionRoleId { get; set; }

    public int QualificationId { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public virtual Qualification Qualification { get; set; } = null!;

    public virtual WorkVersionRole WorkVersionRole { get; set; } = null!;
}
