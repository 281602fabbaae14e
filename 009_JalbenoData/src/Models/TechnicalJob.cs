/*
 * Ties an activity to a role type and a role, all three through required ids; their navigations
 * have no initializer and therefore start null.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class TechnicalJob
{
    public int TechnicalJobId { get; set; }

    public int ActivityId { get; set; }

    public int RoleTypeId { get; set; }

    public int RoleId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Activity Activity { get; set; }

    public virtual RoleType RoleType { get; set; }

    public virtual Role Role { get; set; }
}
