using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Combines a role with a bonus, a salary level and a time account, each through a required int id
/// and a navigation; only Role is initialized to null!.
/// </summary>
public class RoleBonu
{
    public int RoleBonuId { get; set; }

    public int TimeAccountId { get; set; }

    public int SalaryLevelId { get; set; }

    public int BonusId { get; set; }

    public int RoleId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual TimeAccount TimeAccount { get; set; }

    public virtual SalaryLevel SalaryLevel { get; set; }

    public virtual Bonus Bonus { get; set; }

    public virtual Role Role { get; set; } = null!;
}
