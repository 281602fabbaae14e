/*
 * Central definition of a contract type: category, dues, work percent, budget flag and formula,
 * report, default cost unit and validation type, plus entitlement and jubilee models. It owns
 * dated ContractTypePeriod rows, its field type and template assignments, and the contracts of
 * this type. Many of its foreign keys are nullable, while PersoParameterId and RapportId are
 * required.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractType
{
    public int ContractTypeId { get; set; }

    public string Name { get; set; } = null!;

    public short? ContractTypesCategory { get; set; }

    public float? Dues { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public int PersoParameterId { get; set; }

    public int Module { get; set; }

    public int? EntitlementRuleModelId { get; set; }

    public string Note { get; set; }

    /// <summary>
    /// Also points to EntitlementRuleModel, so JubileeModell and EntitlementRuleModel are two
    /// separate references to the same entity type.
    /// </summary>
    public int? JubileeModellId { get; set; }

    /// <summary>
    /// Unlike Dues, this is a non-nullable float, so every type has a value, zero by default.
    /// </summary>
    public float WorkPercent { get; set; }

    public string CastWorkingHoursSettings { get; set; }

    public bool InBudget { get; set; }

    public int? PersContractValidationTypeId { get; set; }

    public string InfoCode { get; set; }

    public int TemporaryOrderNumber { get; set; }

    public string BudgetValueFormula { get; set; }

    public int RapportId { get; set; }

    public int UnpaidOvertimeMinutes { get; set; }

    public int? ContractTrackingFlowsheetId { get; set; }

    public bool IsInactive { get; set; }

    public int? DefaultCostUnitId { get; set; }

    public virtual ContractTrackingFlowsheet ContractTrackingFlowsheet { get; set; }

    public virtual ICollection<ContractTypePeriod> ContractTypePeriods { get; set; } = new List<ContractTypePeriod>();

    public virtual ICollection<ContractTypesContractFieldType> ContractTypesContractFieldTypes { get; set; } = new List<ContractTypesContractFieldType>();

    public virtual ICollection<ContractTypesTemplate> ContractTypesTemplates { get; set; } = new List<ContractTypesTemplate>();

    public virtual ICollection<Contract> Contracts { get; set; } = new List<Contract>();

    public virtual CostUnit DefaultCostUnit { get; set; }

    public virtual EntitlementRuleModel EntitlementRuleModel { get; set; }

    public virtual EntitlementRuleModel JubileeModell { get; set; }

    public virtual PersContractValidationType PersContractValidationType { get; set; }

    /// <summary>
    /// This is the only navigation in this class initialised with null!, which matches the required
    /// PersoParameterId.
    /// </summary>
    public virtual PersoParameter PersoParameter { get; set; } = null!;

    public virtual Rapport Rapport { get; set; }
}
