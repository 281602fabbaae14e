/*
 * Builds per-period budget comparisons for a cost unit and cost center, and computes the value of
 * single contracts. The public LoadBudget overloads load budget-relevant contracts over the span
 * from the earliest period start to the latest period end. They also load the budgets of the
 * Maturity cost-type category, then hand both to the private LoadBudget. That method builds one
 * BudgetModel per budget period and sorts each overlapping contract into a list by approval
 * status. Contract values come from CalculateContract, which prefers a type formula, then a salary
 * calculation for Personal-module contracts, then CastFeeManager fees. Dues are added on top of
 * the value.
 */
namespace Jalbeno.Contract.Budget
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core.FieldConverter;
    using Core.InversionOfControl;
    using Core.Interfaces;
    using Dispo.Cast;
    using Framework.Annotations;
    using Framework.Extensions;
    using Framework.Tools;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Budget;
    using Jalbeno.DataClasses.CostManagement;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Global;
    using Jalbeno.DataClasses.Perso;
    using Jalbeno.DataClasses.Personal;
    using Jalbeno.DataClasses.TimeAccountSettings;

    /// <summary>
    /// ContractCosts.
    /// </summary>
    public static class ContractCosts
    {
        /// <summary>
        /// Loads the budget.
        /// </summary>
        /// <param name="budgetPeriods">The budget periods.</param>
        /// <param name="costUnit">The cost unit.</param>
        /// <param name="costCenter">The cost center.</param>
        /// <param name="excludeContract">The exclude contract. It can be mixed with included contracts in folders: FictivContracts StateContracts RequestedContracts.</param>
        /// <param name="rehearsalCalculation">The Calculate ranks at half in Probe.</param>
        /// <returns>A List with <see cref="BudgetModel"/></returns>
        public static IList<BudgetModel> LoadBudget(
            [NotNull] IList<ts_DataBudgetPeriod> budgetPeriods,
            [NotNull] ts_DataCostUnit costUnit,
            [NotNull] ts_DataCostCenter costCenter,
            [CanBeNull] ts_DataContract excludeContract,
            RehearsalCalculation rehearsalCalculation)
        {
            // The query window runs from the smallest StartDate to the largest EndDate of all
            // periods, so gaps between periods are queried too.
            Zeitraum completePeriod = new Zeitraum(budgetPeriods.Min(n => n.StartDate), budgetPeriods.Max(n => n.EndDate));

            // The filter also admits contracts with no cost center, but the Where keeps only those
            // whose effective cost center on the window's first day equals costCenter.
            var contracts = new ts_DataContract_C(
                                    ts_evt.aktConnection,
                                    new ContractFilter
                                        {
                                            Period = completePeriod,
                                            IsBudgetRelevant = true,
                                            CostUnits = new[] { costUnit },
                                            CostCenterOrCostCenterNull = new[] { costCenter }
                                        })
                        .Where(n => n.GetEffectiveCostCenter(completePeriod.Start) == costCenter).ToList();

            var maturityCostTypes = ts_evt.DataCache
                                         .GetMasterDataList<ts_DataCostTypes_C, ts_DataCostTypes>()
                                         .Where(ct => ct.CostTypeCategory == ts_DataCostTypes.CostTypeCategories.Maturity);

            // Only budget rows whose cost type is in the Maturity category are loaded, so each
            // model's Budget is a maturity budget.
            var budgets = new ts_DataBudget_C(
                            ts_evt.aktConnection,
                            new BudgetFilter(budgetPeriods)
                                {
                                    CostUnits = new[] { costUnit },
                                    CostCenter = costCenter,
                                    CostTypes = maturityCostTypes
                                });

            // All loading is done here; the private overload only matches and groups the data
            // already in memory.
            return LoadBudget(budgetPeriods, costUnit, costCenter, excludeContract, contracts, budgets, rehearsalCalculation);
        }

        /// <summary>
        /// Loads the budget.
        /// </summary>
        /// <param name="budgetPeriods">The budget periods.</param>
        /// <param name="costUnits">The cost units.</param>
        /// <param name="costCenters">The cost centers.</param>
        /// <param name="rehearsalCalculation">The rehearsal calculation.</param>
        /// <returns>A List with <see cref="BudgetModel"/></returns>
        public static IList<BudgetModel> LoadBudget(
            [NotNull] IList<ts_DataBudgetPeriod> budgetPeriods,
            [NotNull] IList<ts_DataCostUnit> costUnits,
            [NotNull] IList<ts_DataCostCenter> costCenters,
            RehearsalCalculation rehearsalCalculation)
        {
            // Same window as the single-unit overload, spanning from the first start to the last
            // end of all periods.
            Zeitraum completePeriod = new Zeitraum(budgetPeriods.Min(n => n.StartDate), budgetPeriods.Max(n => n.EndDate));

            var allContracts = new ts_DataContract_C(
                                    ts_evt.aktConnection,
                                    new ContractFilter
                                        {
                                            Period = completePeriod,
                                            IsBudgetRelevant = true,
                                            CostUnits = costUnits,
                                            CostCenterOrCostCenterNull = costCenters
                                        })
                        .Where(n =>
                        {
                            // The effective cost center is read on the window's first day. A
                            // contract that changes cost center later is grouped only under its
                            // starting one.
                            var cc = n.GetEffectiveCostCenter(completePeriod.Start);
                            if (cc == null)
                            {
                                // Contracts without an effective cost center are dropped, even
                                // though the filter above admits a null cost center.
                                return false;
                            }

                            return costCenters.Contains(cc);
                        }).ToList();

            var maturityCostTypes = ts_evt.DataCache
                                         .GetMasterDataList<ts_DataCostTypes_C, ts_DataCostTypes>()
                                         .Where(ct => ct.CostTypeCategory == ts_DataCostTypes.CostTypeCategories.Maturity);

            // Both the explicit CostTypes list and the category call below restrict the filter to
            // the Maturity category.
            BudgetFilter budgetFilter = new BudgetFilter(budgetPeriods)
            {
                CostUnits = costUnits, 
                CostCenters = costCenters,
                CostTypes = maturityCostTypes
            };

            budgetFilter.SetCostTypesByCostTypeCategory(ts_DataCostTypes.CostTypeCategories.Maturity);

            var budgets = new ts_DataBudget_C(ts_evt.aktConnection, budgetFilter);

            // The capacity is only a starting size. Each inner call adds one model per budget
            // period, so 2 cost centers, 3 cost units and 4 periods give 24 models.
            IList<BudgetModel> returnTable = new List<BudgetModel>(costUnits.Count * costCenters.Count);

            foreach (var costCenter in costCenters)
            {
                // Budgets are split by cost center once per center, and then by cost unit in the
                // inner loop, so no more database queries are made.
                var budgetsByCC = budgets.Where(n => n.CostCenter == costCenter).ToList();

                foreach (var costUnit in costUnits)
                {
                    // A contract matches when its starting cost center is this center and its
                    // effective cost units include this unit. A contract with several cost units
                    // therefore appears under each of them.
                    var contracts = allContracts.Where(n => n.GetEffectiveCostCenter(completePeriod.Start) == costCenter && n.GetEffectivCostUnit().Contains(costUnit)).ToList();

                    // No contract is excluded here, so no model in this overload gets a
                    // NewContract.
                    IList<BudgetModel> result = LoadBudget(budgetPeriods, costUnit, costCenter, null, contracts, budgetsByCC.Where(n => n.CostUnit == costUnit).ToList(), rehearsalCalculation);

                    returnTable.AddRange(result);
                }
            }

            return returnTable;
        }

        private static IList<BudgetModel> LoadBudget(
            [NotNull] IList<ts_DataBudgetPeriod> budgetPeriods,
            [NotNull] ts_DataCostUnit costUnit,
            ts_DataCostCenter costCenter,
            [CanBeNull] ts_DataContract excludeContract,
            [NotNull] IEnumerable<ts_DataContract> contracts,
            IList<ts_DataBudget> budgets,
            RehearsalCalculation rehearsalCalculation)
        {
            // Check license
            // Ticket #47558
            Dependency.Resolve<ICastService>();

            // The result holds exactly one model per budget period, in the order of budgetPeriods.
            List<BudgetModel> returnTable = new List<BudgetModel>(budgetPeriods.Count);

            foreach (var budgetPeriod in budgetPeriods)
            {
                // Budget takes the UnblockedBudgetValue of the first budget row whose period
                // equals this one. When no row matches, it takes the default of the property's
                // type.
                BudgetModel newBugetModel =
                    new BudgetModel
                    {
                        BudgetPeriod = budgetPeriod,
                        CostUnit = costUnit,
                        CostCenter = costCenter,
                        Budget = budgets.Where(n => n.BudgetPeriod.Equals(budgetPeriod)).Select(n => n.UnblockedBudgetValue).FirstOrDefault()
                    };
                
                // excludeContract is the contract being edited. It is shown separately as
                // NewContract and is not counted among the existing items.
                if (excludeContract != null)
                {
                    // A contract with a non-default id already exists in the loaded list and is
                    // filtered out to avoid counting it twice. A new contract with the default id
                    // is not in the list, so nothing is removed.
                    if (excludeContract.ContractId != default)
                    {
                        // The filtered sequence is assigned back to contracts, so the removal
                        // stays in effect for all later periods of the loop.
                        contracts = contracts.Where(n => n.ContractId != excludeContract.ContractId);
                    }

                    newBugetModel.NewContract = new BudgetContract
                    {
                        Description = excludeContract.PersonName.AddWithBrackets(excludeContract.Period.ToString()),
                        Value = CalculateContract(excludeContract, budgetPeriod.Period, costUnit, true, rehearsalCalculation)
                    };
                }

                // Only contracts whose period overlaps this budget period are valued.
                // CalculateContract limits each value to that period, and dues are included.
                foreach (var contract in contracts.Where(n => n.Period.OverlapsWith(budgetPeriod.Period)))
                {
                    var budgetContract = new BudgetContract
                    {
                        Description = contract.PersonName.AddWithBrackets(contract.Period.ToString()),
                        Value = CalculateContract(contract, budgetPeriod.Period, costUnit, true, rehearsalCalculation)
                    };

                    // Fiction contracts go to FictivItems and Requested ones to RequestedItems.
                    // Any other status counts as an existing item.
                    if (contract.ContractApprovalStatus.StatusTyp == ts_DataContractApprovalStatus.ContractStatusTyp.Fiction)
                    {
                        newBugetModel.FictivItems.Add(budgetContract);
                    }
                    else if (contract.ContractApprovalStatus.StatusTyp == ts_DataContractApprovalStatus.ContractStatusTyp.Requested)
                    {
                        newBugetModel.RequestedItems.Add(budgetContract);
                    }
                    else
                    {
                        newBugetModel.Items.Add(budgetContract);
                    }
                }

                returnTable.Add(newBugetModel);
            }

            return returnTable;
        }

        /// <summary>
        /// Calculates the contract.
        /// </summary>
        /// <param name="contract">The contract.</param>
        /// <param name="periodSeason">The period season.</param>
        /// <param name="costUnit">The cost unit.</param>
        /// <param name="addDues">Legacy works for addDues == true, with Activate New FeeInstance = on.</param>
        /// <param name="rehearsalCalculation">The rehearsal calculation.</param>
        /// <returns>Calculated contract value.</returns>
        public static double CalculateContract(
            [NotNull] ts_DataContract contract,
            Zeitraum periodSeason,
            [CanBeNull] ts_DataCostUnit costUnit,
            bool addDues,
            RehearsalCalculation rehearsalCalculation)
        {
            double value;

            // The order matters: a BudgetValueFormula on the contract type wins even for
            // Personal-module contracts. The fee manager is used only when neither of the first
            // two branches applies.
            if (!string.IsNullOrEmpty(contract.ContractType.BudgetValueFormula))
            {
                value = CalculateExpression(contract, periodSeason);
            }
            else if (contract.ContractType.Module == ts_Module.Personal)
            {
                value = CalculatePersoContract(contract, periodSeason);
            }
            else
            {
                // The fee manager works on this one contract within periodSeason and uses the
                // rehearsal calculation mode passed in.
                var feeItems = new CastFeeManager(periodSeason, new[] { contract })
                {
                    MaturityCostTypeFilter = null,  // Reset default Filter,
                    RehearsalCalculationMode = rehearsalCalculation
                }
                .GetAllFees()
                .Where(n => costUnit == null || n.CostUnit == costUnit);

                value = feeItems.Sum(n => n.Fee);
            }

            if (!addDues)
            {
                return value;
            }

            // Dues is a percentage of the value, so a value of 1000 with Dues 20 returns 1000 +
            // 200 = 1200.
            return value + (value * contract.ContractType.Dues / 100d);
        }

        /// <summary>
        /// Calculates the contract by engagement.
        /// </summary>
        /// <param name="contract">The contract.</param>
        /// <param name="periodSeason">The period season.</param>
        /// <param name="rehearsalCalculation">The rehearsal calculation.</param>
        /// <returns>A dictionary of <see cref="ts_DataContractEngagement"/> with their <see cref="IFeeItem"/>s.</returns>
        public static IDictionary<int, List<IFeeItem>> CalculateContractByEngagement(
            [NotNull] ts_DataContract contract,
            Zeitraum periodSeason,
            RehearsalCalculation rehearsalCalculation)
        {
            // Formula-based and Personal-module contracts have no per-engagement fees, so they
            // yield at most one flat item. Unlike CalculateContract, no dues are added here and
            // fees are not filtered by cost unit.
            if (!string.IsNullOrEmpty(contract.ContractType.BudgetValueFormula) || contract.ContractType.Module == ts_Module.Personal)
            {
                return GetFlatFee(contract, periodSeason);
            }

            var feeItems = new CastFeeManager(periodSeason, new[] { contract })
            {
                MaturityCostTypeFilter = null,  // Reset default Filter
                RehearsalCalculationMode = rehearsalCalculation
            }
            .GetAllFees();

            // Fees are keyed by their engagement id. Fees with no engagement are collected under
            // -1.
            return feeItems.GroupBy(GroupByEngagement).ToDictionary(n => n.Key, n => n.ToList());
        }

        private static IDictionary<int, List<IFeeItem>> GetFlatFee(ts_DataContract contract, Zeitraum periodSeason)
        {
            // The flat fee item needs a time account that uses the ContractFiction formula to book
            // against.
            var perTimeAccounts = ts_evt.BasicCache.GetTimeAccountsByFormula(ts_DataTimeAccount.eFormula.ContractFiction);

            // A FixBaseAmount account is preferred; BalanceBaseAmount or Fee accounts are the
            // fallback. The explicit cast throws if an account's Settings is not a
            // FeeAndSalarySettings.
            var fixBaseAmount = perTimeAccounts.FirstOrDefault(n => ((FeeAndSalarySettings)n.Settings).MaturityCostType == DataClasses.Personal.MaturityCostType.FixBaseAmount);
            if (fixBaseAmount == null)
            {
                fixBaseAmount = perTimeAccounts.FirstOrDefault(
                    n => ((FeeAndSalarySettings)n.Settings).MaturityCostType.EqualsAny(
                        DataClasses.Personal.MaturityCostType.BalanceBaseAmount, DataClasses.Personal.MaturityCostType.Fee));
            }

            if (fixBaseAmount == null)
            {
                // Without a suitable time account no fee item can be built, so the result is empty
                // rather than keyed by -1.
                return new Dictionary<int, List<IFeeItem>>(0);
            }

            double fee = 0;

            // The branches match the first two of CalculateContract, and the call site of this
            // method ensures that one of them applies.
            if (!string.IsNullOrEmpty(contract.ContractType.BudgetValueFormula))
            {
                fee = CalculateExpression(contract, periodSeason);
            }
            else if (contract.ContractType.Module == ts_Module.Personal)
            {
                fee = CalculatePersoContract(contract, periodSeason);
            }

            // The item is dated at the contract start, or at EndOrEndBaseDate when the start is
            // null.
            var feeInstance = new FeeItem(
                contract.StartDate ?? contract.EndOrEndBaseDate,
                contract,
                fixBaseAmount,
                fee);

            // The single flat item uses the same -1 key that GroupByEngagement gives to fees
            // without an engagement.
            return new Dictionary<int, List<IFeeItem>> { { -1, new List<IFeeItem> { feeInstance } } };
        }

        [CanBeNull]
        private static int GroupByEngagement(IFeeItem n)
        {
            // Items that are not IFeePerCast, or that have no engagement, get -1.
            return (n as IFeePerCast)?.ContractEngagement?.ContractEngagementId ?? -1;
        }

        /// <summary>
        /// Calculates the personal salary value of a contract within a season period.
        /// </summary>
        /// <param name="contract">An object of a contract.</param>
        /// <param name="periodSeason">The period of a season.</param>
        /// <returns>Calculation of a contract.</returns>
        private static double CalculatePersoContract(ts_DataContract contract, Zeitraum periodSeason)
        {
            double returnValue = 0;

            // Only rules with an explicit salary or a salary level that overlap the season are
            // used. Each rule adds its share for the overlapping part only.
            foreach (var rule in contract.ContractSalaryRules.Where(n => (n.HasSalary || n.SalaryLevel != null) && n.EffectivPeriod.OverlapsWith(periodSeason)))
            {
                var period = rule.EffectivPeriod.GetOverlappingPeriod(periodSeason);

                if (period == null)
                {
                    continue;
                }

                // An explicit salary takes precedence over a salary level on the same rule. It is
                // valued by its SalaryPro billing type through GetFee.
                if (rule.HasSalary)
                {
                    returnValue += GetFee(rule.SalaryPro.Value, rule.SalaryValue.Value, period.Value);
                    continue;
                }

                if (rule.SalaryLevel == null)
                {
                    continue;
                }

                // When the contract type has no workdays at the season start and the contract has
                // no working time periods, the hours come from GetSalaryByHour. Otherwise
                // GetSalary takes the contract's own working minutes.
                if (contract.ContractType.GetNumberOfWorkdays(periodSeason.Start) == 0 &&
                    !contract.ContractWorkingTimePeriods.Any())
                {
                    returnValue += GetSalaryByHour(rule.SalaryLevel, contract, period.Value);
                }
                else
                {
                    returnValue += GetSalary(rule.SalaryLevel, contract, period.Value);
                }
            }

            return returnValue;
        }

        private static double CalculateExpression(ts_DataContract contract, Zeitraum periodSeason)
        {
            double sumValue;

            // The formula is evaluated against this contract by wrapping it in an Expression.Eval
            // placeholder.
            var context = new ContractConverter(contract);
            context.MoveNext();
            // If the result cannot be parsed, TryParse leaves 0, so an invalid formula yields 0
            // rather than an exception. This overload of TryParse parses with the current culture.
            double.TryParse(context.EvaluateString("[Expression.Eval:" + contract.ContractType.BudgetValueFormula + "]"), out sumValue);
            return sumValue;
        }

        private static double CalculateFeeByMonthlyFee(Zeitraum period, double monthlyFee)
        {
            int daysNotInFullMonth = period.DaysNotInFullMonth;

            int fullMonth = period.FullMonth;

            // At most one block of 30 leftover days is folded into a full month. For example, 2
            // full months and 35 days become 3 months and 5 days.
            if (daysNotInFullMonth >= 30)
            {
                daysNotInFullMonth -= 30;
                fullMonth += 1;
            }

            // A leftover day costs a thirtieth of the monthly fee. With a monthly fee of 3000, 2
            // months and 10 days give 6000 + 10 × 100 = 6300.
            return fullMonth * monthlyFee + (daysNotInFullMonth * (monthlyFee / 30));
        }

        private static double CalculateFeeByHourlyFee(ts_DataContract ct, Zeitraum period, double hourlyFee)
        {
            // The contract's working minutes in the period are converted with MinutesToHour and
            // then multiplied by the hourly rate.
            return ct.GetWorkingMinutesForPeriod(period)
                .MinutesToHour() * hourlyFee;
        }

        private static double GetSalaryByHour(ts_DataSalaryLevel cr, ts_DataContract ct, Zeitraum period)
        {
            double returnValue = 0;

            // Each salary level entry is priced only for the part of its valid period that falls
            // inside the requested period. A rate change therefore splits the calculation.
            foreach (ts_DataSalaryLevelData dt in cr.SalaryLevelData)
            {
                var overlappingPeriod = dt.ValidPeriod.GetOverlappingPeriod(period);
                if (overlappingPeriod == null)
                {
                    continue;
                }

                // The minutes come from the Working sum of SummenDAL for this contract and
                // overlap, and only the first row is used.
                var sum = new SummenDAL(overlappingPeriod.Value, new[] { ct }).GetDataReader(SummenDAL.SumArt.Working).FirstOrDefault();

                if (sum != null)
                {
                    // The sum is cast to int before conversion, so any fractional minutes are
                    // dropped. A missing row adds nothing.
                    returnValue += ((int)sum.Summe).MinutesToHour() * dt.HourlyRate;
                }
            }

            return returnValue;
        }

        private static double GetSalary(ts_DataSalaryLevel cr, ts_DataContract ct, Zeitraum period)
        {
            double returnValue = 0;
            // Like GetSalaryByHour, but the minutes come from the contract's own working time for
            // each overlapping part.
            foreach (ts_DataSalaryLevelData dt in cr.SalaryLevelData)
            {
                var overlappingPeriod = dt.ValidPeriod.GetOverlappingPeriod(period);

                if (overlappingPeriod == null)
                {
                    continue;
                }

                returnValue += CalculateFeeByHourlyFee(ct, overlappingPeriod.Value, dt.HourlyRate);
            }

            return returnValue;
        }

        private static double GetFee(ts_DataContractEngagement.eVAbrechnung abv, double fee, Zeitraum period)
        {
            switch (abv)
            {
                case ts_DataContractEngagement.eVAbrechnung.Tagessatzwerte:
                    // The fee is a daily rate, paid for each calendar day of the period.
                    return period.NumDays * fee;
                // A flat fee is returned unchanged, whatever the length of the period.
                case ts_DataContractEngagement.eVAbrechnung.Pauschale:
                    return fee;
                // A monthly fee is prorated by full months plus leftover days at a thirtieth of
                // the fee.
                case ts_DataContractEngagement.eVAbrechnung.Monatsgagen:
                    return CalculateFeeByMonthlyFee(period, fee);
            }

            // Any other billing type adds nothing to the contract value.
            return 0;
        }
    }
}
