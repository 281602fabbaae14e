/*
 * Declares contract handling: creating contracts in several forms, copying a contract and its
 * parts, validating, deleting with reference checks, exporting, printing budgets and confirmation
 * documents, and computing costs and work percentage over a period. RehearsalCalculation is passed
 * to CalculateContractCosts. Most copy methods take both the original and the new contract, so the
 * caller must create the new contract first, for example with CopyContractBasics, before copying
 * its details.
 */
using System;
using System.Collections.Generic;
using Aspose.Words;
using Jalbeno.Contract.Export;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Contract {
	/// <summary>
	/// Passed to CalculateContractCosts; No is the first member, so it is also the enum's default
	/// value.
	/// </summary>
	public enum RehearsalCalculation {
		No,
		ByCast,
		ByRehearsalCountFromContract,
		HalfRehearsalEffectiveMatchday
	}

	public interface IContractService {
		/// <summary>
		/// Returns success as a bool and gives a message through the out parameter.
		/// </summary>
		bool Save(ts_DataContract contract, out string message);

		bool AskAndDeleteContract([NotNull] ts_DataContract contract);

		/// <summary>
		/// Requires an owner group, person, contract type, approval status and work area. Cost
		/// center, production, cost unit and template are optional, and von and bis are nullable
		/// dates.
		/// </summary>
		ts_DataContract GetNewPersoContract(
			[NotNull] ts_DataOwnerGroup OwnerGroupId,
			[NotNull] ts_DataPerson person, [NotNull] ts_DataContractType vertragsTyp,
			[NotNull] ts_DataContractApprovalStatus ContractApprovalStatus,
			DateTime? von, DateTime? bis,
			[NotNull] ts_DataWorkArea arbeitsbereich, int orderNumber,
			[CanBeNull] ts_DataCostCenter costCenter, [CanBeNull] ts_DataProduction production,
			[CanBeNull] ts_DataCostUnit costUnit, bool isBudgetRelevant, [CanBeNull] ts_DataTemplate template);

		/// <summary>
		/// Overload with the same name that adds a ts_DataContractDepartment to an existing
		/// contract for a work area, instead of creating a new contract.
		/// </summary>
		ts_DataContractDepartment GetNewPersoContract(
			[NotNull] ts_DataContract contract,
			[NotNull] ts_DataWorkArea workArea, int orderNumber);

		/// <summary>
		/// Parallel to GetNewPersoContract, but takes an optional role and makes the work area
		/// optional; start and end are nullable.
		/// </summary>
		ts_DataContract CreateDispoContract(
			[NotNull] ts_DataOwnerGroup owner, [NotNull] ts_DataPerson person,
			[NotNull] ts_DataContractType contractType, [NotNull] ts_DataContractApprovalStatus contractState,
			[CanBeNull] DateTime? start, [CanBeNull] DateTime? end, [CanBeNull] ts_DataRole role,
			[CanBeNull] ts_DataCostCenter costCenter,
			[CanBeNull] ts_DataWorkArea workarea, int orderNumber,
			[CanBeNull] ts_DataCostUnit budgeCostUnit, bool isBudegtRelevant, [CanBeNull] ts_DataTemplate template);

		[NotNull]
		ts_DataContract CopyContractBasics(
			[NotNull] ts_DataContract originalContract);

		[CanBeNull]
		string GetFlatFeeMaturityDateMessage(ts_DataContractEngagement contractEngagement,
		                                     ts_DataTimeAccount account);

		/// <summary>
		/// The two overloads take either one engagement or a set of salary rules plus contract
		/// dates; both may return null.
		/// </summary>
		[CanBeNull]
		string GetFlatFeeMaturityDateMessage(IEnumerable<ts_DataContractSalaryRules> csr,
		                                     ts_DataTimeAccount account,
		                                     IEnumerable<ts_DataContractDate> contractDates);

		[NotNull]
		ts_DataContractDetails CopyContractDetail([NotNull] ts_DataContract originalContract,
		                                          [NotNull] ts_DataContract newContract);

		[CanBeNull]
		ts_DataContractDepartment CopyContractPerso([NotNull] ts_DataContract originalContract,
		                                            [NotNull] ts_DataContract newContract);

		/// <summary>
		/// Unlike the other copy methods, this takes only the original contract, and it may return
		/// null.
		/// </summary>
		[CanBeNull]
		IList<ts_DataContractWorkingTimeModel> CopyContractPersoWorkingCycles(
			[NotNull] ts_DataContract originalContract);

		[NotNull]
		IEnumerable<ts_DataContractEngagement> CopyContractRoles(
			[NotNull] ts_DataContract originalContract, [NotNull] ts_DataContract newContract);

		[NotNull]
		IEnumerable<ts_DataTimeAccountMonthValue> CopyTimeAccountDebitValues(
			[NotNull] ts_DataContract originalContract, [NotNull] ts_DataContract newContract);

		[NotNull]
		ts_DataContract CreateNewContract(
			[NotNull] ts_DataPerson person, [NotNull] ts_DataOwnerGroup owner,
			[NotNull] ts_DataContractType contractType, [NotNull] ts_DataContractApprovalStatus contractStatus,
			DateTime? von, DateTime? bis, [CanBeNull] ts_DataCostCenter costCenter, bool isBudegtRelevant,
			[CanBeNull] ts_DataTemplate template);

		IEnumerable<CheckObject<IEnumerable<IDataClass>>> GetContractReferencesToDelete(ts_DataContract contract);

		/// <summary>
		/// This overload may return null and returns an optional print action through its out
		/// parameter; the other overload returns only the messages.
		/// </summary>
		[CanBeNull]
		IList<Message> ValidateContract(ts_DataContract contract, [CanBeNull] out Action print);

		IList<Message> ValidateContract(ts_DataContract contract);

		OperationResult Export(IContractExportDefinition definition, bool isTest = false);

		void PrintBudget([NotNull] ts_DataContract contract);
		void PrintBudgetOverview([NotNull] ts_DataBudgetPeriod budgetPeriod);

		ts_DataContractEngagement.eVAbrechnung GetPaymentUnitType(
			ts_Module module, ts_DataContractType.ts_ContractTypesCategory contractTypeType, MaturityCostType costType);

		/// <summary>
		/// CreateDocument returns a Document for a confirmation, while the two print methods take
		/// the same kind of confirmation and return nothing.
		/// </summary>
		Document CreateDocument(ts_DataContractConfirmation confirmation);
		void PrintDocument([NotNull] ts_DataContractConfirmation confirmation);
		void PrintContractRequestDocument([NotNull] ts_DataContractConfirmation confirmation);

		IEnumerable<ts_DataYearClosePeriod> GetContractPeriodChangedCalculationPeriods(ts_DataContract contract);

		IUserService UserService { get; }
		bool AddContractDocument([NotNull] IList<ts_DataContract> contracts, out string message);

		IList<ts_DataContractSalaryRules> CopyContractSalary(ts_DataContractEngagement contractRule,
		                                                     IList<ts_DataContractSalaryRules> csrList);

		IEnumerable<ts_DataTimeAccount> GetPossibleSalaries(ts_Module module,
		                                                    ts_DataContractType.ts_ContractTypesCategory
			                                                    ContractTypesCategory);

		/// <summary>
		/// period is a nullable Zeitraum and may be passed as null.
		/// </summary>
		void AddTemplateFee(ts_DataContractEngagement contractEngagement, Nullable<Zeitraum> period);

		/// <summary>
		/// Results are grouped in a dictionary keyed by int, each entry holding a list of IFeeItem.
		/// </summary>
		IDictionary<int, List<IFeeItem>> CalculateContractCosts(ts_DataContract contract, DatePeriod period,
		                                                        RehearsalCalculation rehearsalCalculation);

		double CalculateContractWorkPercentInPeriod(ts_DataContract contract, DatePeriod period);
	}
}
