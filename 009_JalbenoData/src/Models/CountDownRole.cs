/*
 * Holds a row tied to one Role by a required int id and navigation, plus Lm, Um, Lc and Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class CountDownRole
{
    public int CountDownRoleId { get; set; }

    public int RoleId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Role Role { get; set; }
}
