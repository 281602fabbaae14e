/*
 * Entity for a person's contract: type, approval status, optional validity window, owner group,
 * currency, cost assignment, budget link, and export and cancellation flags. It is the hub for
 * many dependent rows, such as casts, confirmations, salary rules, working-time models, duty
 * rosters and time-account values. Each collection starts empty, so a new contract can be built up
 * before saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models
{
    public class Contract
	{
		/// <summary>
		/// Recomputed on every read and not stored; both dates are nullable, so either bound of the
		/// period can be missing.
		/// </summary>
		[NotMapped]
		public DateOnlyPeriod Period => new(StartDate, EndDate);

		public int ContractId { get; set; }
		public int PersonId { get; set; }
		public int ContractTypeId { get; set; }
		public int? ContractApprovalStatusId { get; set; }
		public int? AufgabeNr { get; set; }
		public string? ExternalContractNumber { get; set; }
		public string? BjbgenPos { get; set; }
		public DateTime Lm { get; set; }
		/// <summary>
		/// Um and Uc are nullable here, unlike in Attachment and BudgetPeriod, so these values can
		/// be absent on a contract row.
		/// </summary>
		public int? Um { get; set; }
		public byte? Bjbsort { get; set; }
		public DateTime Lc { get; set; }
		public int? Uc { get; set; }
		public DateOnly? StartDate { get; set; }
		public DateOnly? EndDate { get; set; }
		/// <summary>
		/// Non-nullable, matching the required OwnerGroup navigation below, whereas an Attachment's
		/// owner group is optional.
		/// </summary>
		public int OwnerGroupId { get; set; }
		public bool IsCanceled { get; set; }
		public int? ForeignCurrencyId { get; set; }
		public double? CurrencyRate { get; set; }
		public int? CostCenterId { get; set; }
		public int? TemplateId { get; set; }
		public bool IsBudgetRelevant { get; set; }
		public int? BudgetItemId { get; set; }
		public int? SalesTaxType { get; set; }
		public bool IsExported { get; set; }
		public int? CostUnitId { get; set; }
		public int? AllocationGroupId { get; set; }
		public bool IsPrimaryContract { get; set; }

		/// <summary>
		/// Each nullable id above pairs with a nullable navigation here. The navigations
		/// initialized with null! belong to the required PersonId, ContractTypeId and OwnerGroupId.
		/// ContractDetail has no id column in this class.
		/// </summary>
		public virtual AllocationGroup? AllocationGroup { get; set; }
		public virtual BudgetItem? BudgetItem { get; set; }
		public virtual ContractApprovalStatus? ContractApprovalStatus { get; set; }
		public virtual ContractDetail? ContractDetail { get; set; }
		public virtual ContractType ContractType { get; set; } = null!;
		public virtual CostCenter? CostCenter { get; set; }
		public virtual CostUnit? CostUnit { get; set; }
		public virtual Currency? ForeignCurrency { get; set; }
		public virtual OwnerGroup OwnerGroup { get; set; } = null!;
		public virtual Person Person { get; set; } = null!;
		public virtual Template? Template { get; set; }
		public virtual ICollection<BonusDutyRosterData> BonusDutyRosterData { get; set; } = new List<BonusDutyRosterData>();
		public virtual ICollection<CastCredit> CastCredits { get; set; } = new List<CastCredit>();
		/// <summary>
		/// Cast carries a nullable ContractId and a Contract navigation, so casts can exist without
		/// any contract; this collection holds those that carry this contract's id.
		/// </summary>
		public virtual ICollection<Cast> Casts { get; set; } = new List<Cast>();
		public virtual ICollection<ContractBonu> ContractBonus { get; set; } = new List<ContractBonu>();
		/// <summary>
		/// ContractConfirmation carries a required ContractId and a Contract navigation pointing
		/// back here.
		/// </summary>
		public virtual ICollection<ContractConfirmation> ContractConfirmations { get; set; } = new List<ContractConfirmation>();
		public virtual ICollection<ContractDepartment> ContractDepartments { get; set; } = new List<ContractDepartment>();
		public virtual ICollection<ContractEngagement> ContractEngagements { get; set; } = new List<ContractEngagement>();
		public virtual ICollection<ContractField> ContractFields { get; set; } = new List<ContractField>();
		public virtual ICollection<ContractMeasureGroup> ContractMeasureGroups { get; set; } = new List<ContractMeasureGroup>();
		public virtual ICollection<ContractPartTimePeriod> ContractPartTimePeriods { get; set; } = new List<ContractPartTimePeriod>();
		public virtual ICollection<ContractQualificationPerson> ContractQualificationPeople { get; set; } = new List<ContractQualificationPerson>();
		public virtual ICollection<ContractSalaryRule> ContractSalaryRules { get; set; } = new List<ContractSalaryRule>();
		public virtual ICollection<ContractSeasonInformation> ContractSeasonInformations { get; set; } = new List<ContractSeasonInformation>();
		public virtual ICollection<ContractWorkingTimeModel> ContractWorkingTimeModels { get; set; } = new List<ContractWorkingTimeModel>();
		public virtual ICollection<CostPlanPosition> CostPlanPositions { get; set; } = new List<CostPlanPosition>();
		public virtual ICollection<DutyRoster> DutyRosters { get; set; } = new List<DutyRoster>();
		public virtual ICollection<PersonRequiredMeasureType> PersonRequiredMeasureTypes { get; set; } = new List<PersonRequiredMeasureType>();
		public virtual ICollection<PersonStatus> PersonStatuses { get; set; } = new List<PersonStatus>();
		public virtual ICollection<ProjectTaskMember> ProjectTaskMembers { get; set; } = new List<ProjectTaskMember>();
		public virtual ICollection<TimeAccountMonthValue> TimeAccountMonthValues { get; set; } = new List<TimeAccountMonthValue>();
		public virtual ICollection<TimeAccountUsage> TimeAccountUsages { get; set; } = new List<TimeAccountUsage>();
		public virtual ICollection<ToursContract> ToursContracts { get; set; } = new List<ToursContract>();
		public virtual ICollection<ToursInventoryItem> ToursInventoryItems { get; set; } = new List<ToursInventoryItem>();
		public virtual ICollection<Travel> Travels { get; set; } = new List<Travel>();
	}
}
