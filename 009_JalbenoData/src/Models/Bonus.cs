using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Bonus type definition; its uses are reached through the collections below.
/// </summary>
public class Bonus
{
    public int BonusId { get; set; }

    public string? Name { get; set; }

    public string? Unit { get; set; }

    public string? LongName { get; set; }

    public string? Code { get; set; }

    public short? Sort { get; set; }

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

    public int TimeAccountId { get; set; }

    /// <summary>
    /// Declared as int, not bool, despite the Is prefix; code should not treat it as a flag without
    /// checking its values.
    /// </summary>
    public int IsCostUnitAsignable { get; set; }

    /// <summary>
    /// Nullable bools here and below have three states; null is neither true nor false.
    /// </summary>
    public bool? IsPresenceBonus { get; set; }

    /// <summary>
    /// in which module the bonus etc should belong to (see ModuleId 5 = Opera piano (solisten) etc.)
    /// </summary>
    public int Module { get; set; }

    /// <summary>
    /// float, so multiplied amounts carry binary rounding; convert before money arithmetic in
    /// decimal.
    /// </summary>
    public float Multiplier { get; set; }

    /// <summary>
    /// if true, the bonus is added (multiplied) to the day presence fee
    /// </summary>
    public bool IsDayFeeMultiplier { get; set; }

    /// <summary>
    /// enum type from bonus module to see what element relates to
    /// </summary>
    public int? FixCostUnitType { get; set; }

    public bool? IsPercentageAssignable { get; set; }

    public bool? IsSalaryLevelAssignable { get; set; }

    public bool ReplacedContractFee { get; set; }

    /// <summary>
    /// the boni are in the module 2 currently marked with 1 because the presentition class is not giving more flexibility so far
    /// </summary>
    public int? FixCostUnitId { get; set; }

    public virtual ICollection<BonusDefaultAmount> BonusDefaultAmounts { get; set; } = new List<BonusDefaultAmount>();

    public virtual ICollection<BonusDutyRosterData> BonusDutyRosterData { get; set; } = new List<BonusDutyRosterData>();

    public virtual ICollection<BonusInDepartment> BonusInDepartments { get; set; } = new List<BonusInDepartment>();

    public virtual ICollection<CastBonu> CastBonus { get; set; } = new List<CastBonu>();

    public virtual ICollection<ContractBonu> ContractBonus { get; set; } = new List<ContractBonu>();

    public virtual CostUnit? FixCostUnit { get; set; }

    public virtual ICollection<ProductionBonu> ProductionBonus { get; set; } = new List<ProductionBonu>();

    public virtual ICollection<RoleBonu> RoleBonus { get; set; } = new List<RoleBonu>();

    /// <summary>
    /// Required: every bonus posts to a time account.
    /// </summary>
    public virtual TimeAccount TimeAccount { get; set; } = null!;

    public virtual ICollection<ToursBonuse> ToursBonuses { get; set; } = new List<ToursBonuse>();
}
