/*
 * Serves the contract-service interface with a class that keeps no fields. CalculateContractCosts
 * passes its contract, period and rehearsal calculation straight to
 * ContractCosts.CalculateContractByEngagement and returns that dictionary unchanged. Every other
 * member throws NotSupportedException as soon as it is called, and that includes the UserService
 * property. All of them take their message from NotCalled except GetPaymentUnitType, which builds
 * its own. With no shared state, no call order matters and one instance can serve any number of
 * callers. A call to a throwing member fails before any argument is read, so null arguments make
 * no difference.
 */
using System;
using System.Collections.Generic;
using Aspose.Words;
using Jalbeno.Contract.Budget;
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
using Jalbeno.Framework.Tools;

namespace Jalbeno.Contract {
	/// <summary>
	/// The contract service as far as compiled code calls it: the costs of a contract by engagement, which the
	/// contract converter's fee fields (totalFee) read. The other members belong to the contract editor, which the
	/// tree does not hold; they throw and say so.
	/// </summary>
	public class ContractService : IContractService {
		/// <summary>
		/// The contract's fee items in the period by engagement id (the items of no engagement under -1), worked
		/// out by <see cref="ContractCosts.CalculateContractByEngagement"/>.
		/// </summary>
		public IDictionary<int, List<IFeeItem>> CalculateContractCosts(ts_DataContract contract, DatePeriod period,
		                                                               RehearsalCalculation rehearsalCalculation)
			=> ContractCosts.CalculateContractByEngagement(contract, period, rehearsalCalculation);

		/// <summary>
		/// Returns the exception rather than throwing it, so each member can use it in a throw
		/// expression. For example, NotCalled(nameof(Save)) gives a message that begins
		/// "IContractService.Save is not implemented".
		/// </summary>
		private static NotSupportedException NotCalled(string member) =>
			new NotSupportedException($"IContractService.{member} is not implemented: no compiled code of the program calls it.");

		/// <summary>
		/// The out message is never assigned. The throw expression means the method never returns
		/// normally, so the compiler accepts it, and callers get only the exception.
		/// </summary>
		public bool Save(ts_DataContract contract, out string message) => throw NotCalled(nameof(Save));

		public bool AskAndDeleteContract(ts_DataContract contract) => throw NotCalled(nameof(AskAndDeleteContract));

		/// <summary>
		/// This overload and the one returning a department both pass nameof(GetNewPersoContract).
		/// The exception text alone therefore does not tell which overload was called; the stack
		/// trace does.
		/// </summary>
		public ts_DataContract GetNewPersoContract(ts_DataOwnerGroup OwnerGroupId, ts_DataPerson person, ts_DataContractType vertragsTyp,
			ts_DataContractApprovalStatus ContractApprovalStatus, DateTime? von, DateTime? bis, ts_DataWorkArea arbeitsbereich, int orderNumber,
			ts_DataCostCenter costCenter, ts_DataProduction production, ts_DataCostUnit costUnit, bool isBudgetRelevant, ts_DataTemplate template)
			=> throw NotCalled(nameof(GetNewPersoContract));

		public ts_DataContractDepartment GetNewPersoContract(ts_DataContract contract, ts_DataWorkArea workArea, int orderNumber)
			=> throw NotCalled(nameof(GetNewPersoContract));

		public ts_DataContract CreateDispoContract(ts_DataOwnerGroup owner, ts_DataPerson person, ts_DataContractType contractType,
			ts_DataContractApprovalStatus contractState, DateTime? start, DateTime? end, ts_DataRole role, ts_DataCostCenter costCenter,
			ts_DataWorkArea workarea, int orderNumber, ts_DataCostUnit budgeCostUnit, bool isBudegtRelevant, ts_DataTemplate template)
			=> throw NotCalled(nameof(CreateDispoContract));

		public ts_DataContract CopyContractBasics(ts_DataContract originalContract) => throw NotCalled(nameof(CopyContractBasics));

		public string GetFlatFeeMaturityDateMessage(ts_DataContractEngagement contractEngagement, ts_DataTimeAccount account)
			=> throw NotCalled(nameof(GetFlatFeeMaturityDateMessage));

		/// <summary>
		/// Shares its exception message with the engagement overload above.
		/// </summary>
		public string GetFlatFeeMaturityDateMessage(IEnumerable<ts_DataContractSalaryRules> csr, ts_DataTimeAccount account,
			IEnumerable<ts_DataContractDate> contractDates)
			=> throw NotCalled(nameof(GetFlatFeeMaturityDateMessage));

		public ts_DataContractDetails CopyContractDetail(ts_DataContract originalContract, ts_DataContract newContract)
			=> throw NotCalled(nameof(CopyContractDetail));

		public ts_DataContractDepartment CopyContractPerso(ts_DataContract originalContract, ts_DataContract newContract)
			=> throw NotCalled(nameof(CopyContractPerso));

		public IList<ts_DataContractWorkingTimeModel> CopyContractPersoWorkingCycles(ts_DataContract originalContract)
			=> throw NotCalled(nameof(CopyContractPersoWorkingCycles));

		public IEnumerable<ts_DataContractEngagement> CopyContractRoles(ts_DataContract originalContract, ts_DataContract newContract)
			=> throw NotCalled(nameof(CopyContractRoles));

		public IEnumerable<ts_DataTimeAccountMonthValue> CopyTimeAccountDebitValues(ts_DataContract originalContract, ts_DataContract newContract)
			=> throw NotCalled(nameof(CopyTimeAccountDebitValues));

		public ts_DataContract CreateNewContract(ts_DataPerson person, ts_DataOwnerGroup owner, ts_DataContractType contractType,
			ts_DataContractApprovalStatus contractStatus, DateTime? von, DateTime? bis, ts_DataCostCenter costCenter, bool isBudegtRelevant,
			ts_DataTemplate template)
			=> throw NotCalled(nameof(CreateNewContract));

		public IEnumerable<CheckObject<IEnumerable<IDataClass>>> GetContractReferencesToDelete(ts_DataContract contract)
			=> throw NotCalled(nameof(GetContractReferencesToDelete));

		/// <summary>
		/// As with Save, the out print delegate is never set, because the method only throws.
		/// </summary>
		public IList<Message> ValidateContract(ts_DataContract contract, out Action print) => throw NotCalled(nameof(ValidateContract));

		/// <summary>
		/// Gives the same message as the overload with the print delegate.
		/// </summary>
		public IList<Message> ValidateContract(ts_DataContract contract) => throw NotCalled(nameof(ValidateContract));

		/// <summary>
		/// isTest has no effect, since the call throws whatever its value.
		/// </summary>
		public OperationResult Export(IContractExportDefinition definition, bool isTest = false) => throw NotCalled(nameof(Export));

		/// <summary>
		/// Nothing is printed, and the same holds for PrintBudgetOverview. Both throw before the
		/// contract or budget period is touched.
		/// </summary>
		public void PrintBudget(ts_DataContract contract) => throw NotCalled(nameof(PrintBudget));

		public void PrintBudgetOverview(ts_DataBudgetPeriod budgetPeriod) => throw NotCalled(nameof(PrintBudgetOverview));

		/// <summary>
		/// Its one caller, 011's ProductionRoleContract, is made only by the production cost model of
		/// ProductionManager, which is out of the build; the tree gives no default pay unit by module and category.
		/// </summary>
		public ts_DataContractEngagement.eVAbrechnung GetPaymentUnitType(ts_Module module,
			ts_DataContractType.ts_ContractTypesCategory contractTypeType, MaturityCostType costType)
			=> throw new NotSupportedException("IContractService.GetPaymentUnitType is not implemented: the tree gives no default pay unit by module, contract category and cost type.");

		/// <summary>
		/// Document is the Aspose.Words type, which is why that namespace is imported although no
		/// Aspose call is made here.
		/// </summary>
		public Document CreateDocument(ts_DataContractConfirmation confirmation) => throw NotCalled(nameof(CreateDocument));

		public void PrintDocument(ts_DataContractConfirmation confirmation) => throw NotCalled(nameof(PrintDocument));

		public void PrintContractRequestDocument(ts_DataContractConfirmation confirmation) => throw NotCalled(nameof(PrintContractRequestDocument));

		public IEnumerable<ts_DataYearClosePeriod> GetContractPeriodChangedCalculationPeriods(ts_DataContract contract)
			=> throw NotCalled(nameof(GetContractPeriodChangedCalculationPeriods));

		/// <summary>
		/// The getter throws, so any read of the property, even one that only checks it for null,
		/// raises the exception.
		/// </summary>
		public IUserService UserService => throw NotCalled(nameof(UserService));

		public bool AddContractDocument(IList<ts_DataContract> contracts, out string message) => throw NotCalled(nameof(AddContractDocument));

		public IList<ts_DataContractSalaryRules> CopyContractSalary(ts_DataContractEngagement contractRule, IList<ts_DataContractSalaryRules> csrList)
			=> throw NotCalled(nameof(CopyContractSalary));

		public IEnumerable<ts_DataTimeAccount> GetPossibleSalaries(ts_Module module, ts_DataContractType.ts_ContractTypesCategory ContractTypesCategory)
			=> throw NotCalled(nameof(GetPossibleSalaries));

		/// <summary>
		/// Throws before the nullable period is looked at, so null and non-null periods behave
		/// alike.
		/// </summary>
		public void AddTemplateFee(ts_DataContractEngagement contractEngagement, Zeitraum? period) => throw NotCalled(nameof(AddTemplateFee));

		/// <summary>
		/// Also throws. Of the two members that take a DatePeriod, only CalculateContractCosts
		/// returns a value.
		/// </summary>
		public double CalculateContractWorkPercentInPeriod(ts_DataContract contract, DatePeriod period)
			=> throw NotCalled(nameof(CalculateContractWorkPercentInPeriod));
	}
}
