/*
 * Defines a salary level by short and full name, optional management domain number, module, level
 * and fee rule text, and can be marked inactive. Its dated rates live in SalaryLevelData rows,
 * while bonuses, contract rules, role types, roles and work areas refer to it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class SalaryLevel
{
    public int SalaryLevelId { get; set; }

    public string SalaryLevelShortName { get; set; } = null!;

    public string SalaryLevelName { get; set; } = null!;

    public string? ManagementDomainNo { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public int Module { get; set; }

    public string? FeeRuleSettings { get; set; }

    public bool IsInactive { get; set; }

    /// <summary>
    /// Nullable and independent of SalaryLevelId; a null level is not the same as zero.
    /// </summary>
    public int? Level { get; set; }

    public virtual ICollection<BonusDutyRosterData> BonusDutyRosterData { get; set; } = new List<BonusDutyRosterData>();

    public virtual ICollection<ContractSalaryRule> ContractSalaryRules { get; set; } = new List<ContractSalaryRule>();

    public virtual ICollection<RoleBonu> RoleBonus { get; set; } = new List<RoleBonu>();

    public virtual ICollection<RoleType> RoleTypes { get; set; } = new List<RoleType>();

    public virtual ICollection<Role> Roles { get; set; } = new List<Role>();

    public virtual ICollection<SalaryLevelData> SalaryLevelData { get; set; } = new List<SalaryLevelData>();

    public virtual ICollection<WorkArea> WorkAreas { get; set; } = new List<WorkArea>();
}
