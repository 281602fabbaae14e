/*
 * Pairs a qualification with a role through two required ids and their navigation properties;
 * Qualification starts as null! until it is set or loaded.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class QualificationRole
{
    public int QualificationRoleId { get; set; }

    public int QualificationId { get; set; }

    public int RoleId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Qualification Qualification { get; set; } = null!;

    public virtual Role Role { get; set; }
}
