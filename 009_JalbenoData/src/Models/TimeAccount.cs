/*
 * TimeAccount is an EF Core entity for a named account that shift types, bonuses, budgets, month
 * values and other rows refer to. It carries a formula enum, unit, module, priority and year-close
 * settings, and it must point to one YearCloseType. Some collections come in pairs because the
 * referring entity holds two separate references to TimeAccount.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class TimeAccount
{
    public int TimeAccountId { get; set; }

    public string Name { get; set; } = null!;

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// Formel is typed as the eFormula enum; by default EF Core maps it to the enum's underlying
    /// numeric value, and code reads it as the enum.
    /// </summary>
    public Jalbeno.DataTypes.Enums.eFormula Formel { get; set; }

    public bool IsMonthWeekPeriod { get; set; }

    public int Unit { get; set; }

    public string? ExportTag { get; set; }

    public bool NoRegularWorkingTime { get; set; }

    public string? Settings { get; set; }

    public int? Priority { get; set; }

    public int Module { get; set; }

    public string? Code { get; set; }

    public byte CreditAccount { get; set; }

    /// <summary>
    /// YearCloseTypeId is required and pairs with the YearCloseType navigation, while
    /// TransferValueOnYearClose is an int whose settings are kept in a separate string.
    /// </summary>
    public int YearCloseTypeId { get; set; }

    public int TransferValueOnYearClose { get; set; }

    public string? TransferValueOnYearCloseSettings { get; set; }

    public string? InfoChar { get; set; }

    public virtual ICollection<Bonus> Bonus { get; set; } = new List<Bonus>();

    public virtual ICollection<ContractSalaryRule> ContractSalaryRules { get; set; } = new List<ContractSalaryRule>();

    public virtual ICollection<CostPlanPosition> CostPlanPositions { get; set; } = new List<CostPlanPosition>();

    public virtual ICollection<EntitlementRuleModel> EntitlementRuleModels { get; set; } = new List<EntitlementRuleModel>();

    public virtual ICollection<PersonStatusType> PersonStatusTypes { get; set; } = new List<PersonStatusType>();

    /// <summary>
    /// RapportColumnInOtherTimeAccounts and RapportColumnTimeAccounts are inverses of two different
    /// RapportColumn references. The two TimeAccountMonthValue collections work the same way, so a
    /// row pointing here through both keys appears in both lists.
    /// </summary>
    public virtual ICollection<RapportColumn> RapportColumnInOtherTimeAccounts { get; set; } = new List<RapportColumn>();

    public virtual ICollection<RapportColumn> RapportColumnTimeAccounts { get; set; } = new List<RapportColumn>();

    public virtual ICollection<RoleBonu> RoleBonus { get; set; } = new List<RoleBonu>();

    public virtual ICollection<ShiftType> ShiftTypes { get; set; } = new List<ShiftType>();

    public virtual ICollection<TimeAccountBudget> TimeAccountBudgets { get; set; } = new List<TimeAccountBudget>();

    public virtual ICollection<TimeAccountMonthValue> TimeAccountMonthValueFromDifferentTimeAccounts { get; set; } = new List<TimeAccountMonthValue>();

    public virtual ICollection<TimeAccountMonthValue> TimeAccountMonthValueTimeAccounts { get; set; } = new List<TimeAccountMonthValue>();

    public virtual ICollection<TimeAccountTarifSetting> TimeAccountTarifSettings { get; set; } = new List<TimeAccountTarifSetting>();

    public virtual ICollection<TimeAccountUsage> TimeAccountUsages { get; set; } = new List<TimeAccountUsage>();

    public virtual YearCloseType YearCloseType { get; set; } = null!;
}
